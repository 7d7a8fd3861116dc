/*
 * Wraps one stored inventory item for a character and reads its table data and its per-instance
 * record through it. Nearly every getter goes through get_info_item or get_st_item, which log an
 * error and return null when no item is linked, so the getter then falls back to a neutral value
 * such as 0, -1, an empty string, NONE or DateTime.MinValue. The enchant-scaled stats combine
 * three things: the item's base value, the enchant step from the record, and a rate row looked up
 * by the item's weight id, grade and step. set_info links the item, and until it runs the getters
 * log and fall back.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class char_item : slot_item
{
    /// <summary>
    /// Backing stored item that every getter reads through. The three selection methods at the end
    /// dereference it with no null check, so it must be set before they are called.
    /// </summary>
    public storage_item _item;

    public ulong sort_value1 = 0;
    public ulong sort_value2 = 0;

    public char_item()
    {

    }

    public void          build_buff()
    {

    }

    /// <summary>
    /// Adds frame time to the base slot's cooldown timer until the cool-finished flag is set. This
    /// method never resets the timer.
    /// </summary>
    public override void process()
    {
        if (_b_finish_cool)
        {
            return;
        }
        _t_process            += Time.deltaTime;
    }

    //그 아바타만 입을 수 있는 무기일 때만 true
    //전직 때문에 무기가 바뀐 경우에도 체크하면 안됨.
    public bool is_exclusive_weapon(info_avatar p_info_avatar)
    {
        // Default weapons are never exclusive, even when their set group matches. A missing record
        // counts as not default.
        if (is_default_weapon())
        {
            return false;
        }

        var _info_item = get_info_item();
        // Exclusive means the item's set group equals the avatar's set group. p_info_avatar is
        // read without a check, so it must be non-null.
        return _info_item != null && _info_item.info_set_group_id == p_info_avatar.info_set_group_id;
    }
    //초보자 무기인지도 체크 
    public bool is_exclusive_weapon_for_some_avatar()
    {
        if (is_default_weapon())
        {
            return false;
        }

        var _info_item = get_info_item();
        // Any positive set group ties the item to some avatar. A group of 0 or below means it is
        // not tied to any.
        return _info_item != null && _info_item.info_set_group_id > 0;
    }
    /// <summary>
    /// Central lookup for table data. With no item linked it logs and returns null, so every getter
    /// built on it logs once per call in that state.
    /// </summary>
    public info_item      get_info_item()
    {
        if(_item == null)
        {
            log_reporter.ReportError("char_item's item  is null.");
            return null;
        }
        return _item.get_data();
    }

    public void           set_info(storage_item p_item)
    {
        _item                   = p_item;
        // Caches the table data on the stored item. p_item is dereferenced at once, so it must not
        // be null.
        _item._info             =_item.get_data();
    }

    //여기서부터는 info_item에서 가져오는 데이터
    public ZENVOVIA.e_weapon get_type()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return ZENVOVIA.e_weapon.NONE;
        }

        return _info_item.info_type;
    }
    public ZENVOVIA.e_class  get_wearable_class()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return ZENVOVIA.e_class.NONE;
        }

        return _info_item.info_class;
    }
    public ZENVOVIA.e_item_equip get_equip_type()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return ZENVOVIA.e_item_equip.NONE;
        }

        return _info_item.info_equipment;
    }
    public int            get_grade()
    {
        var _info_item              = get_info_item();
        if(_info_item               == null)
        {
            return 0;
        }
        return _info_item.info_grade;
    }
    public string get_db_id()
    {
        // get_db_id and get_id read the stored item directly and return an empty string or -1
        // without logging.
        if(_item == null)
        {
            return string.Empty;
        }
        return _item._db_id;
    }
    public int get_id()
    {
        if(_item == null)
        {
            return -1;
        }
        return _item._id;
    }

    public int            get_item_id()
    {
        var _info_item              = get_info_item();
        if (_info_item              == null)
        {
            return -1;
        }
        return _info_item.info_id;
    }
    public string         get_name()
    {
        var _info_item              = get_info_item();
        if (_info_item              == null)
        {
            return string.Empty;
        }
        return _info_item.get_name();
    }

    public string get_full_name()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return string.Empty;
        }
        return _info_item.get_full_name();
    }

    public string get_elem_name()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return string.Empty;
        }
        return _info_item.get_elem_name();
    }

    public string get_rare_name()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return string.Empty;
        }
        return _info_item.get_rare_name();
    }
    public int get_resell_price()
    {
        float _result = 0;

        var _info_item = get_info_item();

        if (_info_item == null)
        {
            return 0;
        }

        // Both sell weights come from the common constants table, and they are read only after the
        // item data is known to exist.
        float _weighted_grade = (float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ITEM_SELL_GRADE_WEIGHT);
        float _weighted_enchant = (float)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_ITEM_SELL_ENCHANT_WEIGHT);
        
        // The price grows with powers of two. With grade weight 10, enchant weight 5, grade 3 and
        // enchant step 2, the result is 10*8 + 5*4 = 100, and the int cast drops any fraction.
        _result = _weighted_grade * (float)System.Math.Pow(2, _info_item.info_grade);
        _result += _weighted_enchant * (float)System.Math.Pow(2, get_enchant_step());
        
        return (int)_result;
    }
    public int            get_animation()
    {
        var _info_item              = get_info_item();
        if (_info_item              == null)
        {
            return -1;
        }
        // The weapon type's numeric value serves as the animation index. The result is -1 when
        // there is no item data.
        return (int)_info_item.info_type;
    }
    public int get_res()
    {
        var _info_item = get_info_item();
        if (_info_item == null)
        {
            return -1;
        }
        return _info_item.info_res;
    }
    public int            get_atlas()
    {
        var _info_item              = get_info_item();
        if (_info_item              == null)
        {
            return -1;
        }
        return _info_item.info_atlas;
    }
    public string         get_icon()
    {
        var _info_item              = get_info_item();
        if (_info_item              == null)
        {
            return string.Empty;
        }
        return _info_item.info_icon;
    }
    public info_item get_item()
    {
        return get_info_item();
    }
    public void           set_equipped(bool p_equipped)
    {
        if(_item == null)
        {
            log_reporter.ReportError("set_equipped : _item is null.");
            return;
        }
        _item.set_equipped(p_equipped);
    }

    public bool           is_equipped()
    {
        if(_item == null)
        {
            log_reporter.ReportError("is_equipped : _item is null.");
            return false;
        }
        return _item.is_equipped();
    }
    public void           set_st_item(FenteRio.st_item p_st_item)
    {
        if(_item == null)
        {
            log_reporter.ReportError("set_st_item : _item is null.");
            return;
        }
        _item.set_st_item(p_st_item);
    }

    public FenteRio.st_item   get_st_item()
    {
        if(_item == null)
        {
            log_reporter.ReportError("get_st_item : _item is null.");
            return null;
        }
        return _item.get_st_item();
    }

    public System.DateTime get_acquire_time()
    {
        var _st_item        = get_st_item();

        if(_st_item         == null)
        {
            // DateTime.MinValue is returned as the acquire time when the item has no record.
            return System.DateTime.MinValue;
        }

        return _st_item._insert_date;
    }

    /// <summary>
    /// Reads the stored item's data directly instead of through get_info_item, and logs a separate
    /// message for each of the two missing cases.
    /// </summary>
    public int get_name_id()
    {
        if(_item == null)
        {
            log_reporter.ReportError("get_name_id : _item is null.");
            return -1;
        }
        var _item_info = _item.get_data();

        if(_item_info           == null)
        {
            log_reporter.ReportError("get_name_id : item_info is null.");
            return -1;
        }
        return _item_info.info_name_id;
    }

    public ZENVOVIA.e_weapon_rare get_weapon_rare()
    {
        var _item_info = get_info_item();
        if(_item_info == null)
        {
            return ZENVOVIA.e_weapon_rare.NONE;
        }
        return _item_info.info_rare;
    }
    public float get_atk_speed_rate()
    {
        info_item _info = get_item();
        if(_info        == null)
        {
            return 0.0f;
        }

        // Enchant formula shared by the stat getters below: total = base + base * step * rate. For
        // example, base 1.0, step 3 and rate 0.1 give 1.3.
        float _total_weight = _info.info_atk_speed_rate;

        FenteRio.st_item _st_item           = get_st_item();
        // The rate row is keyed by weight id, grade and current enchant step. When either the row
        // or the record is missing, only the base value is returned.
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if(_st_item != null && _en_info != null)
        {
            _total_weight +=  (_info.info_atk_speed_rate * (int)_st_item._enchant_step) * _en_info.info_atk_speed_rate;
        }

        return _total_weight;
    }

    public float get_atk()
    {
        info_item _info = get_item();
        if (_info == null)
        {
            return 0.0f;
        }

        // Attack, physical defense and HP hand the enchant step to util_item instead of using the
        // inline formula.
        return util_item.get_atk(_info, get_enchant_step());
    }

    public float get_phy_def()
    {
        info_item _info = get_item();
        if (_info == null)
        {
            return 0.0f;
        }

        return util_item.get_phy_def(_info, get_enchant_step());
    }

    public float get_mag_def()
    {
        info_item _info = get_item();
        if(_info == null)
        {
            return 0.0f;
        }

        float _total_weight = (int)_info.info_MAG_DEF;

        FenteRio.st_item _st_item           = get_st_item();
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if(_st_item != null && _en_info != null)
        {
            _total_weight +=  (_info.info_MAG_DEF * (int)_st_item._enchant_step) * _en_info.info_MAG_DEF;
        }

        return _total_weight;
    }

    public float get_hp()
    {
        info_item _info = get_item();
        if (_info == null)
        {
            return 0.0f;
        }

        return util_item.get_hp(_info, get_enchant_step());
    }

    public float get_recovery_hp()
    {
        info_item _info = get_item();
        if (_info == null)
        {
            return 0.0f;
        }

        float _total_weight   = _info.info_RECOVERY_HP;

        FenteRio.st_item _st_item           = get_st_item();
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if (_st_item != null && _en_info != null)
        {
            _total_weight += (_info.info_RECOVERY_HP * (int)_st_item._enchant_step) * _en_info.info_RECOVERY_HP;
        }

        return _total_weight;
    }

    public float get_critical_damage()
    {
        info_item _info = get_item();
        if(_info == null)
        {
            return 0.0f;
        }

        float _total_weight = _info.info_critical_damage;

        FenteRio.st_item _st_item           = get_st_item();
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if(_st_item != null && _en_info != null)
        {
            _total_weight +=  (_info.info_critical_damage * (int)_st_item._enchant_step) * _en_info.info_critical_damage;
        }

        return _total_weight;
    }

    public float get_critical_rate()
    {
        info_item _info = get_item();
        if(_info == null)
        {
            return 0.0f;
        }

        float _total_weight = _info.info_critical_rate;

        FenteRio.st_item _st_item           = get_st_item();
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if(_st_item != null && _en_info != null)
        {
            _total_weight +=  (_info.info_critical_rate * (int)_st_item._enchant_step) * _en_info.info_critical_rate;
        }

        return _total_weight;
    }

    public float get_dodge_rate()
    {
        info_item _info = get_item();
        if (_info == null)
        {
            return 0.0f;
        }

        float _total_weight = _info.info_dodge_rate;

        FenteRio.st_item _st_item = get_st_item();
        info_weapon_enchant _en_info = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if (_st_item != null && _en_info != null)
        {
            _total_weight += (_info.info_dodge_rate * (int)_st_item._enchant_step) * _en_info.info_dodge_rate;
        }

        return _total_weight;
    }

    public float get_hit_rate()
    {
        info_item _info = get_item();
        if(_info == null)
        {
            return 0.0f;
        }

        float _total_weight = _info.info_hit_rate;

        FenteRio.st_item _st_item           = get_st_item();
        info_weapon_enchant _en_info    = table_item.singleton.find_item_enchant__for_calc(_info.info_weight_en_id, get_grade(), get_enchant_step());

        if(_st_item != null && _en_info != null)
        {
            _total_weight +=  (_info.info_hit_rate * (int)_st_item._enchant_step) * _en_info.info_hit_rate;
        }

        return _total_weight;
    }

    public bool           is_max_enchanted()
    {
        // Gathers the step and the data, then leaves the decision to util_item, which receives the
        // info even when it is null.
        int _enchant_step           = get_enchant_step();
        var _info_item              = get_info_item();

        return util_item.is_max_enchanted(_info_item, _enchant_step);
    }

    public bool can_evolve()
    {
        // With no item data the id is -1, and the evolution lookup receives it as is.
        int _item_id = get_item_id();

        info_weapon_evolution _info = table_item.singleton.find_item_evolution(_item_id);
       
        // An item can evolve exactly when the evolution table has a row for its id.
        return !(null == _info);
    }

    public int            get_enchant_step()
    {
        FenteRio.st_item _st_item = get_st_item();
        if(_st_item == null)
        {
            // With no record the step is 0. Enchant-scaled stats then fall back to their base
            // values, and the resell price adds the enchant weight times 1.
            return 0;
        }
        return (int)_st_item._enchant_step;
    }
    public void            set_enchant_step(int p_enchant_step)
    {
        FenteRio.st_item _st_item = get_st_item();
        if (_st_item == null)
        {
            return ;
        }
        // The int passes through uint into the obscured type, so a negative step wraps: -1 becomes
        // 4294967295. With no record the call does nothing.
        _st_item._enchant_step = (ObscuredUInt)(uint)p_enchant_step;
    }

    public bool           is_default_weapon()
    {
        FenteRio.st_item _si = get_st_item();
        if(_si == null)
        {
            // Without a record the item is not treated as a default weapon.
            return false;
        }

        return _si._default_weapon;
    }

    public void set_selected_from(e_selected_from p_selected_from, bool p_select)
    {
        // These three selection methods forward to the stored item, keyed by the selection source.
        _item.set_selected_from(p_selected_from, p_select);
    }

    public bool is_selected_from(e_selected_from p_selected_from)
    {
        return _item.is_selected_from(p_selected_from);
    }

    public void clear_selected()
    {
        _item.clear_selected();
    }
}
