/*
 * Records the kakao messages sent, kept in memory by this object, and answers whether another of
 * the same kind may go to a user: the gift pair uses e_stamina_msg, the invite pair e_invite_msg,
 * and both share is_enable and add.
 */
using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The kakao messages the user sent (user_info._kakao_msg_history_info). A message of one kind
	/// goes to one user once a day.
	/// </summary>
	public class st_kakao_msg_history_infos
	{
		List<st_kakao_msg_history> _history_list = new List<st_kakao_msg_history>();

		public bool is_gift_enable(string _to_kakao_id)
		{
			return is_enable(_to_kakao_id, e_kakao_msg_type.e_stamina_msg);
		}

		public bool is_invite_enable(string _to_kakao_id)
		{
			return is_enable(_to_kakao_id, e_kakao_msg_type.e_invite_msg);
		}

		public void add_gift_info(string _to_kakao_id)
		{
			add(_to_kakao_id, e_kakao_msg_type.e_stamina_msg);
		}

		public void add_invite_info(string _to_kakao_id)
		{
			add(_to_kakao_id, e_kakao_msg_type.e_invite_msg);
		}

		bool is_enable(string _to_kakao_id, e_kakao_msg_type _e_type)
		{
			// Blocked only by a matching send strictly after server now minus one day: one sent 23
			// hours ago blocks, one sent 25 hours ago does not.
			System.DateTime _day_ago = util.server_now().AddDays(-1);
			return false == _history_list.Exists(delegate (st_kakao_msg_history _st)
			{
				return _st._to_kakao_id == _to_kakao_id && _st._e_kakao_msg_type == _e_type && _day_ago < _st._insert_date;
			});
		}

		void add(string _to_kakao_id, e_kakao_msg_type _e_type)
		{
			st_kakao_msg_history _st = new st_kakao_msg_history();
			_st._to_kakao_id = _to_kakao_id;
			_st._e_kakao_msg_type = _e_type;
			_st._insert_date = util.server_now();
			_history_list.Add(_st);
		}
	}
}
