/*
 * Sums a damage-per-second figure for a group of avatars given in one of four input kinds packed
 * into dps_params. Each dps_params constructor fills only the fields for its kind and records that
 * kind, and calc_dps switches on it to pick a helper. Containers already in the object manager
 * have their buffs refreshed and are measured through mgr_gui's get_dps. A stored party is
 * measured as attack divided by attack speed per member. Stored avatars that are not loaded get a
 * temporary container, weapon item and possibly inventory, which are removed after the reading.
 */
using UnityEngine;
using System.Collections.Generic;

public class util_dps
{
	/// <summary>
	/// Fields that the chosen constructor does not use are set to null, so the getters that don't
	/// match get_type return null.
	/// </summary>
	public struct dps_params
	{
		public enum e_type
		{
			by_st_avatar_list = 0,
			by_avatar_team = 1,
			by_avatar = 2,
			by_st_party = 3

		};
		private FenteRio.user_info _user_info;
		private List<FenteRio.st_avatar> _st_avatar;
		private FenteRio.st_party _st_party;
		private obj_avatar_team _avatar_team;
		private obj_container _avatar;
		private e_type _type;

		public dps_params(FenteRio.user_info p_user_info, FenteRio.st_party p_st_party)
		{
			_user_info = p_user_info;
			_st_avatar = null;
			_st_party = p_st_party;
			_avatar_team = null;
			_avatar = null;
			_type = e_type.by_st_party;
		}
		public dps_params(FenteRio.user_info p_user_info, List<FenteRio.st_avatar> p_st_avatar_list)
		{
			_user_info = p_user_info;
			_st_avatar = p_st_avatar_list;
			_st_party = null;
			_avatar_team = null;
			_avatar = null;
			_type = e_type.by_st_avatar_list;
		}
		public dps_params(obj_avatar_team p_avatar_team)
		{
			_user_info = null;
			_st_avatar = null;
			_avatar_team = p_avatar_team;
			_st_party = null;
			_avatar = null;
			_type = e_type.by_avatar_team;
		}
		public dps_params(obj_container p_avatar)
		{
			_user_info = null;
			_st_avatar = null;
			_st_party = null;
			_avatar_team = null;
			_avatar = p_avatar;
			_type = e_type.by_avatar;
		}
		public FenteRio.st_party get_st_party() { return _st_party; }

		public FenteRio.user_info get_param__user_info() {return _user_info;}
		public List<FenteRio.st_avatar> get_param__st_avatar_list() {return _st_avatar;}

		public obj_avatar_team get_param__avatar_team() {return _avatar_team;}
		public obj_container get_param__avatar() {return _avatar;}
		public e_type get_type() { return _type; }

	};
	/// <summary>
	/// The params are passed by ref but only read through getters; a type outside the four cases
	/// logs an error and yields 0.
	/// </summary>
	public static int calc_dps(ref dps_params p_dps_params)
	{
		switch(p_dps_params.get_type())
		{
		case dps_params.e_type.by_st_avatar_list:
			return calc_dps__by_st_avatar_list(ref p_dps_params);
		case dps_params.e_type.by_avatar_team:
			return calc_dps__by_obj_avatar_team(ref p_dps_params);
		case dps_params.e_type.by_avatar:
			return calc_dps__by_avatar(ref p_dps_params);
		case dps_params.e_type.by_st_party:
			return calc_dps__by_st_party(ref p_dps_params);
		default:
			log_reporter.ReportError("calc_dps() :: unexpected param.");
			return 0;

		}
	}
	/// <summary>
	/// Party slots hold db ids, and empty slots or ids with no loaded container add nothing. Only
	/// members already present in mgr_obj are counted.
	/// </summary>
	static int calc_dps__by_st_party(ref dps_params p_dps_params)
	{
		int total_dps = 0;
		FenteRio.st_party st_party = p_dps_params.get_st_party();
		List<string> _array = st_party._array;
		for (int i = 0; i < _array.Count; ++i)
		{
			string db_id = _array[i];
			if (db_id == null || string.IsNullOrEmpty(db_id))
			{
				continue;
			}
			obj_container obj_con = mgr_obj.singleton.find_obj_container_with_db_id(db_id);
			if (null == obj_con)
			{
				continue;
			}

			util_avatar_stat.avatar_stat_data _data;
			_data = new util_avatar_stat.avatar_stat_data();
			util_avatar_stat.get_result_stat_from_obj_container_with_equip_weapon(obj_con, ref _data);

			// Each member adds attack over attack speed, truncated before summing; for example atk
			// 100 and speed 3 add 33.
			total_dps += (int)(_data._atk / (float)_data._attack_speed);
		}

		return total_dps;
	}
	/// <summary>
	/// A null avatar yields 0; otherwise buffs are recalculated first so get_dps reads current
	/// values.
	/// </summary>
	static int calc_dps__by_avatar(ref dps_params p_dps_params)
	{
		int total_dps = 0;
		obj_container obj_con = p_dps_params.get_param__avatar();
		if (null != obj_con)
		{
			obj_con.recalc_buff_all();
			total_dps += mgr_gui.singleton.get_dps(obj_con);
		}
		
		return total_dps;
	}
	static int calc_dps__by_obj_avatar_team(ref dps_params p_dps_params)
	{
		obj_avatar_team obj_avatar_team = p_dps_params.get_param__avatar_team();
		int total_dps = 0;
		// Every slot index is visited; empty slots are skipped, and each member's buffs are
		// rebuilt before its dps is read.
		for (int i = 0; i < obj_avatar_team.get_number_of_team_members(); ++i)
		{
			obj_container obj_con = obj_avatar_team.get_avatar_container_from_team_slot(i);
			if (null == obj_con)
			{
				continue;
			}
			obj_con.rebuild_buff();
			total_dps += mgr_gui.singleton.get_dps(obj_con);
		}

		return total_dps;
	}

	/// <summary>
	/// An empty list returns 0 before user info is checked, and missing user info also returns 0.
	/// Null entries are skipped, and each remaining stored avatar is measured by
	/// calc_dps__by_st_avatar.
	/// </summary>
	static int calc_dps__by_st_avatar_list(ref dps_params p_dps_params)
	{
		int total_dps = 0;
		List<FenteRio.st_avatar> _list = p_dps_params.get_param__st_avatar_list();
		if (_list.Count <= 0)
		{
			return 0;
		}

		FenteRio.user_info _user_info = p_dps_params.get_param__user_info();
		if (null == _user_info)
		{
			return 0;
		}
		for (int i = 0; i < _list.Count; ++i)
		{
			FenteRio.st_avatar _st_avatar = _list[i];
			if (null == _st_avatar)
			{
				continue;
			}
			total_dps += calc_dps__by_st_avatar(_st_avatar, _user_info);
		}

		return total_dps;
	}
	/// <summary>
	/// If a container with the stored avatar's id already exists it is measured as is. Otherwise a
	/// temporary one is built from the stored data. Flags record what this call created, so only
	/// those objects are removed afterwards.
	/// </summary>
	static int calc_dps__by_st_avatar(FenteRio.st_avatar p_st_avatar, FenteRio.user_info p_user_info)
	{
		// The aid keys the inventory lookups; without one, the inventory keyed "none" is used.
		string _user_aid = "none";
		if (p_user_info != null && !string.IsNullOrEmpty(p_user_info._aid))
		{
			_user_aid = p_user_info._aid;
		}

		bool _is_tmp_avatar_obj_created = false;
		bool _is_tmp_user_inven_created = false;
		
		obj_container _tmp_avatar_obj_container = null;
		List<char_item> _tmp_created_items = new List<char_item>();
		data_item_inven _tmp_user_data_inven = null;
		char_item _tmp_created_weapon = null;
		bool _is_tmp_weapon_added = false;

		_tmp_avatar_obj_container = mgr_obj.singleton.find_obj_container_with_db_id(p_st_avatar._id);
		if (null == _tmp_avatar_obj_container)
		{
			//create avatar container.
			util_server_data_avatar _usd = new util_server_data_avatar();
			_usd.set_data__user_info(p_user_info);
			

			int info_avatar_id = p_st_avatar._info_avatar.info_id;
			_tmp_avatar_obj_container = mgr_obj.singleton.create_char(info_avatar_id, mgr_obj.singleton._root_game);
			
			//assigned avatar db data in obj_container.
			_tmp_avatar_obj_container.set_st_avatar_in_user_info(p_st_avatar);
			_tmp_avatar_obj_container.set_avatar_server_data(_usd);

			
			string tmp_weapon_id = string.Empty;

			//equip weapon on avatar.
			if (p_st_avatar._st_equips != null)
			{
				tmp_weapon_id = p_st_avatar._st_equips._weapon_st_item._id;

				//create inven data to add weapon item in inven temporary.
				_tmp_user_data_inven = mgr_inven.singleton.find_player_inven(_user_aid);
				if (_tmp_user_data_inven == null)
				{
					_tmp_user_data_inven = mgr_inven.singleton.create_inven(_user_aid);
					_is_tmp_user_inven_created = true;
				}
				// Tested before the weapon is added, so only a weapon that was absent beforehand
				// is flagged for removal, and an item the inventory already held stays.
				_is_tmp_weapon_added = null == _tmp_user_data_inven.find_item(p_st_avatar._st_equips._weapon_st_item._id);
				_tmp_created_weapon = mgr_inven.singleton.create_and_add_item_from_st_item(_user_aid, p_st_avatar._st_equips._weapon_st_item);

				_tmp_avatar_obj_container.change_weapon(_tmp_created_weapon);
			}

			_is_tmp_avatar_obj_created = true;
		}

		// Level is calculated for both found and temporary containers before get_dps reads the
		// figure.
		_tmp_avatar_obj_container.calc_level(false);
		int _final_dps = mgr_gui.singleton.get_dps(_tmp_avatar_obj_container);

		if (_is_tmp_avatar_obj_created)
		{
			mgr_obj.singleton.remove_container_obj_by_cid(_tmp_avatar_obj_container.get_cid(), false);
			_tmp_avatar_obj_container = null;
		}
		// The weapon is removed from the inventory before that inventory itself is removed, if
		// this call created it.
		if (_is_tmp_weapon_added)
		{
			_tmp_user_data_inven.remove_item(p_st_avatar._st_equips._weapon_st_item._id);
		}
		if (_is_tmp_user_inven_created)
		{
			mgr_inven.singleton.remove_inven(_user_aid);
		}


		return _final_dps;
	}
}
