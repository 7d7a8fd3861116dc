using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The user's mailbox (user_info._mail_info), filled by the mail select replies.
	/// </summary>
	public class st_mail_infos
	{
		List<st_mail> _st_mail_list = new List<st_mail>();

		public List<st_mail> get_mail_list()
		{
			return _st_mail_list;
		}

		/// <summary>
		/// Replaces the mailbox; a missing list leaves it empty.
		/// </summary>
		public void init_st_mail_info(List<st_mail> _list)
		{
			_st_mail_list = new List<st_mail>();
			insert_st_mail_info(_list);
		}

		/// <summary>
		/// Adds the mails not held yet (by mail id).
		/// </summary>
		public void insert_st_mail_info(List<st_mail> _list)
		{
			if (null == _list)
				return;

			foreach (st_mail _st_mail in _list)
			{
				if (false == _st_mail_list.Exists(delegate (st_mail _held) { return _held._mail_id == _st_mail._mail_id; }))
					_st_mail_list.Add(_st_mail);
			}
		}

		public void delete_st_mail_info(List<string> _mail_id_list)
		{
			_st_mail_list.RemoveAll(delegate (st_mail _st_mail) { return _mail_id_list.Contains(_st_mail._mail_id); });
		}
	}
}
