/*
 * Builds stat snapshots for avatars, either from a live container or from a server-side avatar
 * record. It sets up a container that has the right weapon equipped, runs calc_level, copies the
 * computed result stats into avatar_stat_data, and then removes any temporary inventory, item or
 * container it created. The other static helpers read the level, experience, transcend and set
 * tables to answer level caps and set membership. They also fill UI widgets with stat arrows,
 * class icons and element text and colours. Callers own the ref structs; a getter that finds no
 * _stat leaves them untouched, so _valid stays false on a default struct.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class util_avatar_stat
{
	/// <summary>
	/// Holds either base or result values, depending on which getter filled it; _valid is set true
	/// only by a getter that found a _stat.
	/// </summary>
	public struct avatar_stat_data
	{
		public bool _valid;
		public int _level;
		public int _exp;
		public float _exp_ratio;
		public int _max_energy;
		// 스탯.
		public int _max_hp;
		public int _atk;
		public int _matk;
		public int _def;
		public int _mdef;
		public int _recovery;
		public int _critical_damage;
		public int _critical_rate;
		public int _hit_rate;
		public int _dodge_rate;
		public int _attack_speed;

		public int _attack_speed_rate;		
	}

	/// <summary>
	/// Filled by get_current_additional_stat with the additional part of each stat, kept apart from
	/// the base and result values.
	/// </summary>
	public struct avatar_additional_stat_data
	{
		// 스탯.
		public int _max_hp;
		public int _atk;
		public int _matk;
		public int _def;
		public int _mdef;
		public int _critical_damage;
		public int _critical_rate;
		public int _dodge_rate;
	}

	/// <summary>
	/// Computes result stats for a live avatar as if it carried the weapon named in its server
	/// record. If the container's weapon differs from the record's, an item is built from the
	/// record's weapon entry, added to the owner's inventory, and equipped. A temporary inventory
	/// is created first when the owner has none. The item is removed from the inventory after the
	/// stats are read.
	/// </summary>
	public static void get_result_stat_from_obj_container_with_equip_weapon(obj_container p_obj_container, ref avatar_stat_data p_avatar_stat_data)
	{
		string _z_aid = p_obj_container.get_user_aid();
		FenteRio.st_avatar _st_avatar = p_obj_container.get_st_avatar_in_user_info();
		bool _z_need_dummy_inven_remove = false;
		data_item_inven _z_inven = mgr_inven.singleton.find_player_inven(_z_aid);
		if (_z_inven == null)
		{
			_z_inven = mgr_inven.singleton.create_inven(_z_aid);
			_z_need_dummy_inven_remove = true;
		}

		char_item _z_current_weapon = p_obj_container.get_equip_weapon();
		bool _z_need_weapon_change = true;
		// Having no weapon at all counts as no change, so a weaponless container is measured
		// without equipping anything; a matching db id also skips the change.
		if (_z_current_weapon == null || (_z_current_weapon != null && _z_current_weapon.get_db_id() == _st_avatar._st_equips._weapon_st_item._id))
		{
			_z_need_weapon_change = false;
		}

		char_item _z_weapon = null;
		if (_z_need_weapon_change)
		{
			_z_weapon = mgr_inven.singleton.create_and_add_item_from_st_item(_z_aid, _st_avatar._st_equips._weapon_st_item);
			p_obj_container.change_weapon(_z_weapon);
		}

		// Level must be recalculated before the read so the result values reflect any weapon just
		// equipped.
		p_obj_container.calc_level(false);

		get_current_result_stat(p_obj_container, ref p_avatar_stat_data);

		// Cleanup happens only after get_current_result_stat has copied the values, and undoes
		// only what this call created.
		if (_z_need_weapon_change)
		{
			_z_inven.remove_item(_st_avatar._st_equips._weapon_st_item._id);
		}
		if (_z_need_dummy_inven_remove)
		{
			mgr_inven.singleton.remove_inven(_z_aid);
		}
	}

	/// <summary>
	/// Computes result stats for an avatar record that may not be loaded. If no container exists, a
	/// temporary character is created from the record's info id and given the record plus a
	/// server-data wrapper built from p_user_info. It is equipped with the record's weapon when
	/// _st_equips is present, measured, and removed along with any temporary inventory and item.
	/// Only get_current_result_stat fills the output, so level and experience fields are not
	/// written here.
	/// </summary>
	public static void get_result_stat_from_st_avatar(FenteRio.user_info p_user_info, FenteRio.st_avatar p_st_avatar, ref avatar_stat_data p_avatar_stat_data)
	{
		string _z_aid = "none";
		// The aid is copied only when it is not null or empty; otherwise "none" stays as the inventory
		// key.
		if (p_user_info != null && !string.IsNullOrEmpty(p_user_info._aid))
			_z_aid = p_user_info._aid;

		bool _z_need_dummy_container_remove = false;
		bool _z_need_dummy_inven_remove = false;
		obj_container _z_container = null;
		List<char_item> _z_replaced_new_equip_list = new List<char_item>();
		data_item_inven _z_inven = null;
		char_item _z_weapon = null;
		bool _z_need_weapon_remove = false;

		// When this lookup succeeds, none of the setup below runs and every cleanup flag stays
		// false, so the existing container is measured as it is and nothing is removed afterwards.
		_z_container = mgr_obj.singleton.find_obj_container_with_db_id(p_st_avatar._id);
		if (null == _z_container)
		{

			util_server_data_avatar _z_dummy_server_data = new util_server_data_avatar();
			_z_dummy_server_data.set_data__user_info(p_user_info);

			int _z_info_avatar_db_index = p_st_avatar._info_avatar.info_id;
			_z_container = mgr_obj.singleton.create_char(_z_info_avatar_db_index, mgr_obj.singleton._root_game);

			_z_container.set_st_avatar_in_user_info(p_st_avatar);
			_z_container.set_avatar_server_data(_z_dummy_server_data);
	
			string _z_weapon_db_id = string.Empty;
			if (p_st_avatar._st_equips != null)
			{
				_z_weapon_db_id = p_st_avatar._st_equips._weapon_st_item._id;

				_z_inven = mgr_inven.singleton.find_player_inven(_z_aid);
				if (_z_inven == null)
				{
					_z_inven = mgr_inven.singleton.create_inven(_z_aid);
					_z_need_dummy_inven_remove = true;
				}

				// Checked before create_and_add_item_from_st_item adds the item, so the flag is
				// true only when the weapon was missing from the inventory beforehand.
				_z_need_weapon_remove = null == _z_inven.find_item(p_st_avatar._st_equips._weapon_st_item._id);
				_z_weapon = mgr_inven.singleton.create_and_add_item_from_st_item(_z_aid, p_st_avatar._st_equips._weapon_st_item);
				_z_container.change_weapon(_z_weapon);
			}

			// Set whether or not a weapon was equipped, since the container itself was created by
			// this call.
			_z_need_dummy_container_remove = true;
		}
		_z_container.calc_level(false);

		get_current_result_stat(_z_container, ref p_avatar_stat_data);

		if (_z_need_dummy_container_remove)
		{
			// Removal follows the stat read; the values already copied into p_avatar_stat_data do
			// not depend on the container afterwards.
			mgr_obj.singleton.remove_container_obj_by_cid(_z_container.get_cid(), false);
			_z_container = null;
		}

		// Only a weapon this call added is removed; one the inventory already held stays.
		if (_z_need_weapon_remove)
		{
			_z_inven.remove_item(p_st_avatar._st_equips._weapon_st_item._id);
		}
		if (_z_need_dummy_inven_remove)
		{
			mgr_inven.singleton.remove_inven(_z_aid);
		}
	}

	/// <summary>
	/// Copies level, experience, energy and the get_base_ values of _stat into the struct,
	/// truncating experience and energy to int; _matk is not written. A container without _stat
	/// leaves the struct unchanged, including _valid.
	/// </summary>
	public static void get_current_base_stat(obj_container p_avatar, ref avatar_stat_data p_avatar_stat_data)
	{
		if (null == p_avatar._stat)
			return;

		p_avatar_stat_data._valid = true;
		p_avatar_stat_data._level = p_avatar.get_avatar_level();
		p_avatar_stat_data._exp = (int) p_avatar.get_avatar_exp();
		p_avatar_stat_data._exp_ratio = p_avatar.get_avatar_exp_ratio();
		p_avatar_stat_data._atk = p_avatar._stat.get_base_atk();
		p_avatar_stat_data._max_hp = p_avatar._stat.get_base_hp_max();
		p_avatar_stat_data._def = p_avatar._stat.get_base_phy_def();
		p_avatar_stat_data._mdef = p_avatar._stat.get_base_mag_def();		
		p_avatar_stat_data._recovery = p_avatar._stat.get_base_recovery();
		p_avatar_stat_data._critical_damage = p_avatar._stat.get_base_critical_damage();
		p_avatar_stat_data._critical_rate = p_avatar._stat.get_base_critical_rate();
		p_avatar_stat_data._hit_rate = p_avatar._stat.get_base_hit_rate();
		p_avatar_stat_data._dodge_rate = p_avatar._stat.get_base_dodge_rate();
		p_avatar_stat_data._attack_speed_rate = p_avatar._stat.get_base_atk_speed_rate(); 
		p_avatar_stat_data._attack_speed = p_avatar._stat.get_base_atk_speed(); 
		p_avatar_stat_data._max_energy = (int) p_avatar.get_energy_max();
	}

	/// <summary>
	/// Fills seven of the struct's fields from the additional getters; _matk keeps whatever the
	/// caller put there, and a null _stat leaves everything unchanged.
	/// </summary>
	public static void get_current_additional_stat(obj_container p_avatar, ref avatar_additional_stat_data p_avatar_stat_data)
	{
		if (null == p_avatar._stat)
			return;

		p_avatar_stat_data._atk = p_avatar._stat.get_atk_additional();
		p_avatar_stat_data._max_hp = p_avatar._stat.get_additional_hp();
		p_avatar_stat_data._def = p_avatar._stat.get_phy_def_additional();
		p_avatar_stat_data._mdef = p_avatar._stat.get_mag_def_additional();
		p_avatar_stat_data._critical_damage = p_avatar._stat.get_critical_damage_additional();
		p_avatar_stat_data._critical_rate = p_avatar._stat.get_critical_rate_additional();
		p_avatar_stat_data._dodge_rate = p_avatar._stat.get_dodge_rate_additional();
	}

	/// <summary>
	/// Copies the float values of _stat._stat_result into the struct, truncating each toward zero
	/// by the int cast, so 152.9 becomes 152. Level, experience and _matk are not written and keep
	/// the caller's values.
	/// </summary>
	public static void get_current_result_stat(obj_container p_avatar, ref avatar_stat_data p_avatar_stat_data)
	{
		if (null == p_avatar._stat)
			return;
		p_avatar_stat_data._valid = true;
		p_avatar_stat_data._atk = (int)p_avatar._stat._stat_result._atk;
		p_avatar_stat_data._max_hp = (int)p_avatar._stat._stat_result._hp_max;
		p_avatar_stat_data._def = (int)p_avatar._stat._stat_result._phy_def;
		p_avatar_stat_data._mdef = (int)p_avatar._stat._stat_result._mag_def;
		p_avatar_stat_data._recovery = (int)p_avatar._stat._stat_result._recovery_hp;
		p_avatar_stat_data._critical_damage = (int)p_avatar._stat._stat_result._critical_damage;
		p_avatar_stat_data._critical_rate = (int)p_avatar._stat._stat_result._critical_rate;
		p_avatar_stat_data._hit_rate = (int)p_avatar._stat._stat_result._hit_rate;
		p_avatar_stat_data._dodge_rate = (int)p_avatar._stat._stat_result._dodge_rate;
		p_avatar_stat_data._attack_speed_rate = (int) p_avatar._stat._stat_result._atk_speed_rate; 
		p_avatar_stat_data._attack_speed = (int)p_avatar._stat._stat_result._atk_speed;
		p_avatar_stat_data._max_energy = (int)p_avatar.get_energy_max();
	}

	/// <summary>
	/// Shows p_new_stat and compares it with p_current_stat. Equal values hide the arrow and use
	/// white text. A rise copies atlas, sprite name and rotation from p_arrow_up and turns the
	/// label green; a fall does the same from p_arrow_down in red. For example, new 120 against
	/// current 100 gives a difference of 20, so the up arrow and green are used.
	/// </summary>
	public static void update_stat_label_and_arrow_sprite(int p_new_stat, int p_current_stat, ref UILabel p_label, ref UISprite p_arrow_sprite, UISprite p_arrow_up, UISprite p_arrow_down)
	{
		p_label.text = p_new_stat.ToString();
		int _z_sub_result = p_new_stat - p_current_stat;

		if (0 == _z_sub_result)
		{
			util_common.set_active(p_arrow_sprite.gameObject, false);
			p_label.color = Color.white;
		}
		else
		{
			util_common.set_active(p_arrow_sprite.gameObject, true);
			if (0 < _z_sub_result)
			{
				p_arrow_sprite.atlas = p_arrow_up.atlas;
				p_arrow_sprite.spriteName = p_arrow_up.spriteName;
				p_arrow_sprite.transform.localRotation = p_arrow_up.transform.localRotation;
				p_label.color = Color.green;
			}
			else
			{
				p_arrow_sprite.atlas = p_arrow_down.atlas;
				p_arrow_sprite.spriteName = p_arrow_down.spriteName;
				p_arrow_sprite.transform.localRotation = p_arrow_down.transform.localRotation;
				p_label.color = Color.red;
			}
		}
	}
	
	/// <summary>
	/// Returns the level of the experience row that find_avatar_exp__current picks for p_exp, or -1
	/// when no row matches.
	/// </summary>
	public static int calculate_level(int p_exp, int p_exp_type)
	{
        info_avatar_exp _z_info_avatar_exp = table_avatar.singleton.find_avatar_exp__current(p_exp);
		if (null == _z_info_avatar_exp)
		{
			return -1;
		}
		return _z_info_avatar_exp.info_level;
	}

	/// <summary>
	/// A null info_avatar returns before touching the sprite, so it keeps its previous atlas,
	/// colour and name.
	/// </summary>
	public static void get_class_sprite_data(info_avatar p_info_avatar, ref UISprite p_sprite)
	{
		if (null == p_info_avatar )
			return;
		p_sprite.atlas = mgr_gui.singleton._avatar_class_atlas;
		p_sprite.GetComponent<UIWidget>().color = mgr_gui.singleton.get_element_color(p_info_avatar.info_element);
		p_sprite.spriteName = p_info_avatar.get_class_icon();
	}

	/// <summary>
	/// Builds "main/sub" element text when the sub-element taken from info_subelement_skill has a
	/// non-empty string, otherwise the main element alone; the colour always comes from the main
	/// element.
	/// </summary>
	public static void get_avatar_element_string(info_avatar p_info_avatar, ref string p_element_text, ref Color p_element_color)
	{
		string _z_element_text = string.Empty;

		if (table_coding_string.singleton.get_str_avatar_element(p_info_avatar.info_subelement_skill) != string.Empty)
		{
			_z_element_text = string.Format("{0}/{1}", table_coding_string.singleton.get_str_avatar_element(p_info_avatar.info_element), table_coding_string.singleton.get_str_avatar_element(p_info_avatar.info_subelement_skill));
		}
		else
		{
			_z_element_text = string.Format("{0}", table_coding_string.singleton.get_str_avatar_element(p_info_avatar.info_element));
		}

		p_element_text = _z_element_text;
		p_element_color = mgr_gui.singleton.get_element_color(p_info_avatar.info_element);
	}

	public static void get_element_atlas_and_sprite_name(info_avatar p_info_avatar, ref UIAtlas p_atlas, ref string p_sprite_name)
	{
		// With no atlas row for the element, both ref arguments stay as the caller passed them.
		info_element_atlas _z_info_element_atlas = table_common.singleton.get_element_atlas(p_info_avatar.info_element);
		if (null == _z_info_element_atlas)
			return;

		int _z_info_atlas_id = _z_info_element_atlas.info_atlas;
		p_atlas = mgr_gui.singleton.get_ui_atlas(_z_info_atlas_id);
		// At this point p_atlas has already been overwritten with null, while p_sprite_name keeps
		// the caller's value.
		if (null == p_atlas)
		{
			log_reporter.ReportError(string.Format("fail to get ui atlas. id = {0}.", _z_info_atlas_id));
			return;
		}
		p_sprite_name = _z_info_element_atlas.info_icon;
    }

	/// <summary>
	/// Resolves the avatar's set through info_set_id and returns its localized name; a null avatar
	/// or a missing set row yields an empty string, and the missing row is also logged.
	/// </summary>
	public static string get_set_name(info_avatar p_info_avatar)
	{
		
		if (null == p_info_avatar)
			return string.Empty;

		info_avatar_set _z_set = table_avatar.singleton.find_avatar_set(p_info_avatar.info_set_id);
		if (null == _z_set)
		{
			log_reporter.ReportError("[기획팀체크] info_avatar_set 정보가 없습니다. info_set_id = " + p_info_avatar.info_set_id);
			return string.Empty;
		}

		return table_string.singleton.get_string_by_key(_z_set.info_name_id);
	}

	/// <summary>
	/// On a null avatar or missing set the method returns before Clear, so the caller's list keeps
	/// its earlier contents.
	/// </summary>
	public static void get_set_avatars(info_avatar p_info_avatar, ref List<int> p_set_avatar_index_list)
	{
		if (null == p_info_avatar)
			return;
		info_avatar_set _z_set = table_avatar.singleton.find_avatar_set(p_info_avatar.info_set_id);
		if (null == _z_set)
		{
			log_reporter.ReportError("[기획팀체크] info_avatar_set 정보가 없습니다. info_set_id = " + p_info_avatar.info_set_id);
			return;
		}


		p_set_avatar_index_list.Clear();
		// The five slots are copied in order and only positive ids are kept, so slots 3, 7, 0, 0,
		// 12 give the list 3, 7, 12.
		int[] _z_set_member_array = new int[5] { _z_set.info_slot_1, _z_set.info_slot_2, _z_set.info_slot_3, _z_set.info_slot_4, _z_set.info_slot_5 };
		for (int _z_index = 0; _z_index < _z_set_member_array.Length; ++_z_index)
		{
			if (0 < _z_set_member_array[_z_index])
				p_set_avatar_index_list.Add(_z_set_member_array[_z_index]);
		}
	}

	/// <summary>
	/// Returns the set's info_skill, or null for a null avatar or a missing set.
	/// </summary>
	public static int[] get_set_synergy_skills(info_avatar p_info_avatar)
	{
		if (null == p_info_avatar)
			return null;
		info_avatar_set _z_set = table_avatar.singleton.find_avatar_set(p_info_avatar.info_set_id);
		if (null == _z_set)
		{
			log_reporter.ReportError("[기획팀체크] info_avatar_set 정보가 없습니다. info_set_id = " + p_info_avatar.info_set_id);
			return null;
		}

		return _z_set.info_skill;
	}

	/// <summary>
	/// Same lookup as get_set_name, returning the description string instead of the name.
	/// </summary>
	public static string get_set_desc_string(info_avatar p_info_avatar)
	{
		if (null == p_info_avatar)
			return string.Empty;

		info_avatar_set _z_set = table_avatar.singleton.find_avatar_set(p_info_avatar.info_set_id);
		if (null == _z_set)
		{
			log_reporter.ReportError("[기획팀체크] info_avatar_set 정보가 없습니다. info_set_id = " + p_info_avatar.info_set_id);
			return string.Empty;
		}

		return table_string.singleton.get_string_by_key(_z_set.info_desc_id);
	}

	public static int get_avatar_max_level_in_system()
	{
        info_avatar_exp find = table_avatar.singleton._avatar_exp_list__level[table_avatar.singleton._avatar_exp_list__level.Count - 1];
		if (find == null)
		{
			log_reporter.ReportError("failed to get avatar max level in system.");
		}

		return find.info_level;
	}

	/// <summary>
	/// Restores saved hp and active-skill cost onto a container whose avatar db id is a key in the
	/// dictionary; a null dictionary, missing key or null entry changes nothing. Hp is read back
	/// after set_hp, and zero or below marks the avatar dead.
	/// </summary>
	public static void apply_avatar_status(obj_container p_avatar, Dictionary<string, FenteRio.st_avatar_status> p_avatar_status_dic)
	{
		if (null == p_avatar_status_dic)
			return;

		if (!p_avatar_status_dic.ContainsKey(p_avatar.get_avatar_db_id()))
			return;

		FenteRio.st_avatar_status _z_avatar_status = p_avatar_status_dic[p_avatar.get_avatar_db_id()];
		if (_z_avatar_status != null)
		{
			p_avatar.set_hp(_z_avatar_status._hp);
			p_avatar.set_active_skill_cost(_z_avatar_status._cost);

			if (p_avatar.get_hp() <= 0)
			{
				p_avatar.set_dead(true);
			}
		}
	}

	/// <summary>
	/// Without transcendence (step 0 or less) the cap is info_max_level from the avatar's info.
	/// With a step, the transcend row for the avatar's transcend type and that step supplies
	/// info_level_max. When that exact step has no row, the highest row of the type is used
	/// instead.
	/// </summary>
	public static int get_max_level(FenteRio.st_avatar p_st_avatar)
	{
		info_avatar _z_info_avatar = p_st_avatar._info_avatar;
		int _z_step = (int)p_st_avatar._transcend_step;

		if (_z_step <= 0)
		{
			return _z_info_avatar.info_max_level;
		}

		info_avatar_transcend _z_info_transcend = table_avatar_transcend.singleton.get_info_avatar_transcend(_z_info_avatar.info_transcend_type, _z_step);
		if (null == _z_info_transcend)
		{
			_z_info_transcend = table_avatar_transcend.singleton.get_highest_info_avatar_transcend_in_this_trancend_type(_z_info_avatar.info_transcend_type);
		}

		return _z_info_transcend.info_level_max;
	}

	/// <summary>
	/// True when the level derived from experience reaches or passes the cap; a -1 from
	/// calculate_level counts as below any cap of zero or more.
	/// </summary>
	public static bool is_max_level(FenteRio.st_avatar p_st_avatar)
	{
		return get_max_level(p_st_avatar) <= get_current_level(p_st_avatar);
	}

	/// <summary>
	/// Experience is truncated to int before the table lookup.
	/// </summary>
	public static int get_current_level(FenteRio.st_avatar p_st_avatar)
	{
		return calculate_level((int)p_st_avatar._exp, p_st_avatar._info_avatar.info_exp_type);
	}
	
	/// <summary>
	/// Returns the experience tied to the cap level from get_max_level; _z_max_exp starts at 0 and
	/// is returned as the table call leaves it.
	/// </summary>
	public static int get_max_exp(FenteRio.st_avatar p_st_avatar)
	{
        int _z_max_level = get_max_level(p_st_avatar);

		int _z_max_exp = 0;
        table_avatar.singleton.get_max_exp_in_level(_z_max_level, ref _z_max_exp);

		return _z_max_exp;
	}
}
