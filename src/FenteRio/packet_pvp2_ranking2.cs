/*
 * Requests the same ranking slice as the keyed variant but parses a reply that is a top-level JSON
 * array, where each element is itself an array describing one ranked user. Elements that are not
 * arrays or are empty are skipped, and the list keeps the reply order.
 */
using System.Collections.Generic;
using MiniJSON;

namespace FenteRio
{
	public class packet_pvp2_ranking2 : packet
	{
		public class request
		{
			public uint			_from_rank;									//시작 순위
			public uint			_request_count;								//요청 갯수
		}

		public class response
		{
			public List<st_pvp2_rankinfo>	_rank_user_info_list;	//유저 정보
		}

		public packet_pvp2_ranking2() : base("/on_pvp2_ranking2") {}
		public request	_request = null;
		public response _response = null;
		public override byte[]	write()
		{
			var _dic = packet.create_request_dic();

			_dic.Add("from", _request._from_rank);
			_dic.Add("cnt", _request._request_count);

			string _str = Json.Serialize(_dic);
			UnityEngine.Debug.Log("on_pvp2_ranking::write() - " + _str);
			return (new System.Text.UTF8Encoding()).GetBytes(_str);
		}

		public override void		read(string _text)
		{
			UnityEngine.Debug.Log(_text);
			_response = new response();

			if (string.IsNullOrEmpty(_text))                            return;

			List<st_pvp2_rankinfo> _user_info_list = new List<st_pvp2_rankinfo>();
			var _json = Json.Deserialize_custom(_text) as List<object>;

			foreach (object _object in _json)
			{
				var _info_list = _object as List<object>;
			    // A non-list or empty element adds nothing, so a reply of [[], 5] yields no
			    // entries and leaves the list null.
			    if (_info_list == null)										continue;
				if (0 >= _info_list.Count)									continue;

				st_pvp2_rankinfo _info = new st_pvp2_rankinfo();

				_info.read(_object as List<object>);

				_user_info_list.Add(_info);
			}

			if (0 < _user_info_list.Count)
				_response._rank_user_info_list = _user_info_list;
		}
	}
}
