using System.Collections.Generic;

namespace FenteRio
{
	/// <summary>
	/// The user's buddies of every kind (user_info._st_buddy_infos), the recommended users and
	/// the records of summons and honor gifts sent to buddies. _version is the buddy list version
	/// the server gave, sent back with the next select.
	/// </summary>
	public class st_buddy_infos
	{
		public uint _version;
		public List<st_buddy> _st_buddy_list = new List<st_buddy>();
		public List<st_buddy_recommend> _st_buddy_recommend_list = new List<st_buddy_recommend>();
		public List<st_buddy_summon_record> _st_buddy_summon_record_list = new List<st_buddy_summon_record>();
		public List<st_buddy_honor_gift_record> _st_buddy_honor_gift_record_list = new List<st_buddy_honor_gift_record>();

		/// <summary>
		/// Empties the lists; the version is kept.
		/// </summary>
		public void clear()
		{
			_st_buddy_list = new List<st_buddy>();
			_st_buddy_recommend_list = new List<st_buddy_recommend>();
			_st_buddy_summon_record_list = new List<st_buddy_summon_record>();
			_st_buddy_honor_gift_record_list = new List<st_buddy_honor_gift_record>();
		}

		public void insert_st_buddy_info(List<st_buddy> _list)
		{
			_st_buddy_list.AddRange(_list);
		}

		/// <summary>
		/// Removes the buddies of every kind whose aid is listed.
		/// </summary>
		public void delete_st_buddy_list(List<string> _aid_list)
		{
			_st_buddy_list.RemoveAll(delegate (st_buddy _st_buddy) { return _aid_list.Contains(_st_buddy._aid); });
		}

		public st_buddy get_st_buddy(string _aid)
		{
			return _st_buddy_list.Find(delegate (st_buddy _st_buddy) { return _st_buddy._aid == _aid; });
		}

		public st_buddy get_st_buddy_name(string _name)
		{
			return _st_buddy_list.Find(delegate (st_buddy _st_buddy) { return _st_buddy._name == _name; });
		}

		public List<string> get_aid_list(st_buddy.e_type _e_type)
		{
			List<string> _aid_list = new List<string>();
			foreach (st_buddy _st_buddy in _st_buddy_list)
			{
				if (_e_type == _st_buddy._e_type)
					_aid_list.Add(_st_buddy._aid);
			}
			return _aid_list;
		}

		/// <summary>
		/// Applies a refresh to the buddies it names; aids without a buddy are skipped.
		/// </summary>
		public void set_update_info(List<st_buddy_refresh> _list)
		{
			if (null == _list)
				return;

			foreach (st_buddy_refresh _st_buddy_refresh in _list)
			{
				st_buddy _st_buddy = get_st_buddy(_st_buddy_refresh._aid);
				if (null != _st_buddy)
					_st_buddy.set_st_buddy_refresh(_st_buddy_refresh);
			}
		}

		public void set_st_buddy_recommend_list(List<st_buddy_recommend> _list)
		{
			_st_buddy_recommend_list = _list;
		}

		public void delete_st_buddy_recommend_list(List<string> _aid_list)
		{
			_st_buddy_recommend_list.RemoveAll(delegate (st_buddy_recommend _st) { return _aid_list.Contains(_st._aid); });
		}

		/// <summary>
		/// Records a summon of the buddy's avatar at the server time now, replacing an older
		/// record of that buddy.
		/// </summary>
		public void insert_summon_record(string _aid)
		{
			_st_buddy_summon_record_list.RemoveAll(delegate (st_buddy_summon_record _rec) { return _rec._aid == _aid; });

			st_buddy_summon_record _record = new st_buddy_summon_record();
			_record._aid = _aid;
			_record._unix_sec = util.server_unix_now_sec();
			_st_buddy_summon_record_list.Add(_record);
		}

		/// <summary>
		/// Records an honor gift to the buddy at the server time now, replacing an older record
		/// of that buddy.
		/// </summary>
		public void insert_honor_gift_record(string _aid)
		{
			_st_buddy_honor_gift_record_list.RemoveAll(delegate (st_buddy_honor_gift_record _rec) { return _rec._aid == _aid; });

			st_buddy_honor_gift_record _record = new st_buddy_honor_gift_record();
			_record._aid = _aid;
			_record._unix_sec = util.server_unix_now_sec();
			_st_buddy_honor_gift_record_list.Add(_record);
		}
	}
}
