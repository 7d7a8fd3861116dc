/*
 * Answers questions about consumable items from the player's held counts and the item tables. It
 * reports how many are owned, whether a mix recipe's materials are all on hand, and whether an
 * avatar may equip an item. It also builds the multi-line stat, buff and description text to show.
 * Owned counts come from the user info held by the web singleton.
 */
using UnityEngine;
using System.Text;


public class util_consume_item  {

    public util_consume_item() { 
    
    }

    /// <summary>
    /// Returns the held count for the item id, or 0 when the user has no entry for it; the id is
    /// cast to uint for the lookup and the count back to int.
    /// </summary>
    public static int get_own_item_count(int p_consume_item_id)
    {
        int owned_consume_item_cnt = 0;
        FenteRio.st_consume_item p_existing_st_consume_item = FenteRio.web.singleton._user_info.get_st_consume_item(((uint)p_consume_item_id));

        if (p_existing_st_consume_item != null)
        {
            owned_consume_item_cnt = (int)p_existing_st_consume_item._count;
        }
        else
        {
            return 0;
        }

        return owned_consume_item_cnt;

    }

    /// <summary>
    /// True only when a mix recipe exists for the item and is_enable_mixing accepts it.
    /// </summary>
    public static bool can_combine(int p_consume_item_id)
    {
        info_consume_mix _z_info_mix = table_consume_mix.singleton.get_info_consume_mix(p_consume_item_id);
        if (_z_info_mix != null )
        {
            if (is_enable_mixing(_z_info_mix))
            {
                return true;
            }
        }
        return false;

    }

    /// <summary>
    /// Every material must have an entry with at least the required count, and one missing entry or
    /// short count ends the check with false, for example needing 3 while holding 2. A recipe with
    /// no materials passes.
    /// </summary>
    public static bool is_enable_mixing(info_consume_mix p_info_mix)
    {

        for (int _z_index = 0; _z_index < p_info_mix._lst_data.Count; ++_z_index)
        {
            info_consume_mix._data_mix _z_info_material = p_info_mix._lst_data[_z_index];
            FenteRio.st_consume_item p_existing_st_consume_item = FenteRio.web.singleton._user_info.get_st_consume_item(((uint)_z_info_material.info_material_consume_item));
            if (p_existing_st_consume_item != null)
            {
                int owned_consume_item_cnt = (int)p_existing_st_consume_item._count; 
                if (owned_consume_item_cnt < _z_info_material.info_material_consume_count)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }
        return true;

    }


	public static bool can_equip_with_avatar_level(info_consume_item p_info_consume_item, int p_avatar_level)
	{
		return p_info_consume_item.info_level <= p_avatar_level;
	}

	/// <summary>
	/// Checks avatar level first and then ownership, returning the first failing reason. The level
	/// message is built only when the caller passes a non-null string, while the no-item message is
	/// written regardless.
	/// </summary>
	public static e_cant_equip_reason is_able_to_equip(info_consume_item p_info_consume_item, obj_container p_obj_container, ref string p_cant_equip_reason_msg)
	{
		// Compares the item's required info_level with the avatar's level: required 20 against
		// level 18 fails, and 20 against 20 passes.
		if (false == can_equip_with_avatar_level(p_info_consume_item, p_obj_container.get_avatar_level()))
		{
			if (p_cant_equip_reason_msg != null)
			{
				StringBuilder _z_string_builder = mgr_gui.singleton.get_string_builder();
				_z_string_builder.AppendFormat(get_coding_string.common.cant_equip_reason_avatar_level(), p_info_consume_item.info_level);
				p_cant_equip_reason_msg = _z_string_builder.ToString();
			}
			return e_cant_equip_reason.avatar_level;
		}

		int _z_owned_item_cnt = get_own_item_count(p_info_consume_item.info_id);
		if (_z_owned_item_cnt <= 0) {
			p_cant_equip_reason_msg = get_coding_string.common.cant_equip_reason_no_item();
			return e_cant_equip_reason.has_no_item;
		}

		return e_cant_equip_reason.none;
	}


	/// <summary>
	/// Dispatches on the equip type; any type without a case keeps the EQUIP default.
	/// </summary>
	public static e_equip_state get_equip_state(info_consume_item p_info_consume_item, obj_container p_avatar, int p_slot_index, e_equip_type p_material_equip_type)
	{
		e_equip_state _z_equip_state = e_equip_state.EQUIP;
        switch (p_material_equip_type)
		{
			case e_equip_type.auto_equip:
				_z_equip_state = get_equip_state__by_material_type__auto_equip(p_info_consume_item);
				break;

			case e_equip_type.manual_equip:
				_z_equip_state = get_equip_state__by_material_type__manual_equip(p_info_consume_item, p_avatar, p_slot_index);
				break;
		}

		return _z_equip_state;
	}

	static e_equip_state get_equip_state__by_material_type__auto_equip(info_consume_item p_info_consume_item)
	{
		return e_equip_state.EQUIP;
	}

	static e_equip_state get_equip_state__by_material_type__manual_equip(info_consume_item p_info_consume_item, obj_container p_avatar, int p_slot_index)
	{
		return e_equip_state.EQUIP;
	}
    

	/// <summary>
	/// Joins the description text of each buff target at skill level 1, one per line. Targets whose
	/// buff or string entry is missing are skipped. The separator depends on whether anything has
	/// been appended yet, so a skipped first target never leaves a leading newline.
	/// </summary>
	private static string get_buff_string(info_consume_item p_info_consume_item)
	{
		if (null == p_info_consume_item )
			return string.Empty;

		string _z_buff_string = string.Empty;

		bool _z_first_value = true;
		string _z_control_charactor = string.Empty;

		foreach(ZENVOVIA.buff_target _z_buff_target in p_info_consume_item._lst_target)
		{
			info_buff _z_buff = table_buff.singleton.find_buff(_z_buff_target._buff);
            if (_z_buff == null)
                continue;


			data_dgs_string _z_data_dgs = table_buff_string.singleton.find_info(_z_buff.info_desc_id);
			if (null == _z_data_dgs)
				continue;

			if (_z_first_value)
			{
				_z_control_charactor = string.Empty;
				_z_first_value = false;
			}
			else
			{
				_z_control_charactor = "\n";
			}

			_z_buff_string += (_z_control_charactor + _z_buff_target.get_complete_text_with_skill_level(_z_data_dgs, 1));
		}

		return _z_buff_string;
	}

	/// <summary>
	/// Lists each stat with a positive value as its label padded to 10 characters followed by the
	/// value, with a newline before every line but the first. With only ATK 50 and HP 200, the text
	/// is the attack label padded then 50, a newline, then the HP label padded then 200. Zero or
	/// negative stats are left out.
	/// </summary>
	public static string get_stat_string(info_consume_item p_info_consume_item)
	{
		bool _z_has_first_line = false;

		StringBuilder _z_string_builder = mgr_gui.singleton.get_string_builder();
		if (0.0f < p_info_consume_item.info_atk_speed_rate)
		{
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.attack_speed_rate().PadRight(10), p_info_consume_item.info_atk_speed_rate);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_ATK)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ATTACK_POWER).PadRight(10), p_info_consume_item.info_ATK);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_PHY_DEF)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.physical_defense().PadRight(10), p_info_consume_item.info_PHY_DEF);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_MAG_DEF)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.magical_defense().PadRight(10), p_info_consume_item.info_MAG_DEF);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_HP)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.hp().PadRight(10), p_info_consume_item.info_HP);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_RECOVERY_HP)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.recovery_power().PadRight(10), p_info_consume_item.info_RECOVERY_HP);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_critical_damage)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.critical().PadRight(10), p_info_consume_item.info_critical_damage);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_critical_rate)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.critical_rate().PadRight(10), p_info_consume_item.info_critical_rate);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_dodge_rate)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.dodge_rate().PadRight(10), p_info_consume_item.info_dodge_rate);
			_z_has_first_line = true;
		}
		if (0.0f < p_info_consume_item.info_hit_rate)
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.AppendFormat("{0}{1}", get_coding_string.common.accuracy().PadRight(10), p_info_consume_item.info_hit_rate);
			_z_has_first_line = true;
		}
		
		// The buff block gets a leading newline only when stat lines came before it.
		string _z_buff = get_buff_string(p_info_consume_item);
		if (!string.IsNullOrEmpty(_z_buff))
		{
			if (_z_has_first_line)
				_z_string_builder.AppendLine();
			_z_string_builder.Append(_z_buff);
		}

        // This newline is added even when nothing precedes it, so a description with no stat or
        // buff lines starts with a line break.
        if (p_info_consume_item.info_desc_id > 0) {
            _z_string_builder.AppendLine();
            string _z_desc_text = table_string.singleton.get_string_by_key(p_info_consume_item.info_desc_id);
            _z_string_builder.Append(_z_desc_text);
        }

		return _z_string_builder.ToString();
	}
}
