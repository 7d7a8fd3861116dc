/*
 * Holds a player's account state taken from a server JSON dictionary and keeps it current from
 * incremental updates. read fills the fields from one snapshot, building nested records from
 * sub-dictionaries and lists. set_st_player_update then applies an st_player_update: a numeric
 * field equal to long.MaxValue means no change, and _b_inc chooses between adding a delta and
 * replacing the value. Stamina, skill point and energy changes are also pushed to the live
 * game_coin objects in web.singleton's user info, so their schedules follow the stored counts. The
 * guild helpers answer mercenary membership and per-slot summon cooldown questions from the stored
 * records.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using FenteRio;

namespace FenteRio
{

public class st_player
{
    /// <summary>
    /// Party team key, "1" until something assigns it; read does not touch it.
    /// </summary>
    public string _current_party_team = "1";
    /// <summary>
    /// Id of the delegate avatar, or "0" when no delegate avatar has been read.
    /// </summary>
    public string _delegate_avatar_id
    {
        get
        {
            if (_st_delegate_avatar == null) return "0";
            return _st_delegate_avatar._ava_id;
        }
    }
    /// <summary>
    /// Identity, currency and slot values are held in the anti-cheat library's obscured types; read
    /// and set_st_player_update parse plain strings and numbers and cast them into these types.
    /// </summary>
    public ObscuredString _aid;
    public ObscuredString _account_id;
    public ObscuredString _name;
    public ObscuredULong _exp;
    public ObscuredULong _cash;
    public ObscuredULong _coin;
    public ObscuredULong _stamina;
    public ObscuredULong _honor_point;
    public ObscuredULong _used_cash;
    public ObscuredULong _used_coin;
    public ObscuredULong _used_event_cash;
    public ObscuredULong _used_event_coin;
    public ObscuredULong _used_honor_point;
    public ObscuredUInt _avartar_slot;
    public ObscuredUInt _inventory_slot;
    public string _playingtime;
    public DateTime _last_time;
    public List<st_game_coin> _st_game_coin_list;
    public st_delegate_avatar _st_delegate_avatar;
    /// <summary>
    /// Starts as an empty list. read replaces it only when "partys" has entries, and
    /// set_st_player_update only appends to it.
    /// </summary>
    public List<st_party> _st_party_list = new List<st_party>();
    public quest_info _quest_info;
    public event_info _event_info;
    /// <summary>
    /// Created at declaration so that read and set_st_player_update can write into them without
    /// null checks; read fills them only from non-empty dictionaries, so earlier contents survive a
    /// snapshot that lacks them.
    /// </summary>
    public st_ticket _st_ticket = new st_ticket();
    public st_vip _st_vip = new st_vip();
    public st_first_purchase _st_first_purchase = new st_first_purchase();
    public st_mode_coin _st_mode_coin;
    public string _last_read_gm_mail_id;
    public st_pay_missions _st_pay_missions;
    public st_attend_info _st_attend_info;

    /// <summary>
    /// Starts empty; read overwrites it with the parsed "guild_id" value.
    /// </summary>
    public string _guild_id = string.Empty;
    public st_guild_worship _st_guild_worship;
    public st_guild_top_player_reward _st_guild_top_player_reward;

    public List<st_guild_mercenary> _st_guild_mercenary_list;

    /// <summary>
    /// -1 before any read; read passes -1 to parse_int64 alongside the "gppl" key.
    /// </summary>
    public long _growth_package_provide_level = -1;

    public st_guild_mercenary_version _st_guild_mercenary_version;
    public st_guild_mercenary_summon_records _st_guild_mercenary_summon_records;
    public st_shop_friendly_info _st_shop_friendly_info;

    /// <summary>
    /// Returns the summon record stored under _aid, or null when the records object, its dictionary
    /// or the key is absent; is_guild_summonable and update_guild_summon_record both look records
    /// up through it.
    /// </summary>
    public st_guild_mercenary_summon_record get_st_guild_summon_record(string _aid)
    {
        if (_st_guild_mercenary_summon_records == null) return null;
        if (_st_guild_mercenary_summon_records._dic_recs == null) return null;

        st_guild_mercenary_summon_record _st_guild_mercenary_summon = null;
        if (_st_guild_mercenary_summon_records._dic_recs.ContainsKey(_aid))
        {
            _st_guild_mercenary_summon_records._dic_recs.TryGetValue(_aid, out _st_guild_mercenary_summon);
            return _st_guild_mercenary_summon;
        }

        return null;
    }
    /// <summary>
    /// Stores a summon record for _aid, first creating the records container with an empty
    /// dictionary when read found none.
    /// </summary>
    public void update_guild_summon_record(string _aid, st_guild_mercenary_summon_record _record)
    {
        if (_st_guild_mercenary_summon_records == null)
        {
            _st_guild_mercenary_summon_records = new st_guild_mercenary_summon_records();
            _st_guild_mercenary_summon_records._dic_recs = new Dictionary<string, st_guild_mercenary_summon_record>();
        }

        st_guild_mercenary_summon_record _origin = get_st_guild_summon_record(_aid);

        if (_record == null)
        {
            _st_guild_mercenary_summon_records._dic_recs.Add(_aid, _record);

        }
        else
        {
            // The indexer inserts the record when _aid is new and replaces it otherwise, so
            // repeated updates for one member keep a single entry.
            _st_guild_mercenary_summon_records._dic_recs[_aid] = _record;
        }

    }

    /// <summary>
    /// Decides whether slot _slot of member _aid can be summoned again. It returns true when there
    /// are no records, no record for the member or no hire time for that slot; otherwise it returns
    /// true only once the server clock is strictly past the last hire plus the guild reset period.
    /// </summary>
    public bool is_guild_summonable(string _aid, uint _slot)
    {
        if (_st_guild_mercenary_summon_records == null) return true;
        if (_st_guild_mercenary_summon_records._dic_recs.Count <= 0) return true;

        st_guild_mercenary_summon_record _record = get_st_guild_summon_record(_aid);
        if (_record == null) return true;

        if (_record._dic_last_hire.ContainsKey(_slot) == false) return true;

        DateTime _last_hire = _record._dic_last_hire[_slot];
        // The reset constant is truncated to int and counted in hours. Example: a last hire at
        // unix 1,000,000 with a constant of 24 gives 1,000,000 + 24*3600 = 1,086,400.
        long _next_summon_time = _last_hire.ToUnixTimestamp() + (int)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_GUILD_RESET_HOUR) * 60 * 60;
        // At exactly the computed second the slot still counts as not summonable; it opens one
        // second later.
        if (_next_summon_time < util.server_unix_now_sec()) return true;

        return false;
    }

    /// <summary>
    /// Linear search of the mercenary list by _aid, returning the first match or null.
    /// </summary>
    public st_guild_mercenary get_st_guild_member(string _aid)
    {
        return _st_guild_mercenary_list.Find(_value => _value._aid == _aid);
    }
    /// <summary>
    /// False for a null or empty list; otherwise true when some mercenary carries this _aid.
    /// </summary>
    public bool is_guild_member(string _aid)
    {
        if (_st_guild_mercenary_list == null || _st_guild_mercenary_list.Count <= 0) return false;

        st_guild_mercenary _mercenary = get_st_guild_member(_aid);
        if (_mercenary != null) return true;

        return false;
    }


    
    /// <summary>
    /// Fills the player from one server snapshot. Scalar fields are overwritten on every call,
    /// while some nested objects keep their earlier contents when their key is absent or empty.
    /// Each foreach over a parsed list casts its elements to Dictionary&lt;string, object&gt;, so
    /// every element must be such a dictionary or the loop throws.
    /// </summary>
    public void read(Dictionary<string, object> _dic)
    {
        _aid = (ObscuredString)json_dic_parse.parse_str("_id", _dic);
        _account_id = (ObscuredString)json_dic_parse.parse_str("account_id", _dic);
        _name = (ObscuredString)json_dic_parse.parse_str("name", _dic);
        _exp = (ObscuredULong)json_dic_parse.parse_uint("exp", _dic);

        _cash = (ObscuredULong)json_dic_parse.parse_uint("cash", _dic);
        _coin = (ObscuredULong)json_dic_parse.parse_uint("coin", _dic);
        _honor_point = (ObscuredULong)json_dic_parse.parse_uint("honor_point", _dic);
        _avartar_slot = (ObscuredUInt)json_dic_parse.parse_uint("avartar_slot", _dic);
        _inventory_slot = (ObscuredUInt)json_dic_parse.parse_uint("inventory_slot", _dic);

        _playingtime = json_dic_parse.parse_str("playingtime", _dic);
        _last_time = json_dic_parse.parse_date("last_time", _dic);
        _last_read_gm_mail_id = json_dic_parse.parse_str("gm_mail", _dic);
        _growth_package_provide_level = json_dic_parse.parse_int64("gppl", _dic, -1);

        /////< guild
        _guild_id = json_dic_parse.parse_str("guild_id", _dic);
        _st_guild_worship = json_dic_parse.parse_ipacket<st_guild_worship>("guild_worship", _dic);

        _st_pay_missions = json_dic_parse.parse_ipacket<st_pay_missions>("c_pay_missions", _dic);
        _st_attend_info = json_dic_parse.parse_ipacket<st_attend_info>("attend", _dic);

        List<object> _game_coin_list = json_dic_parse.parse_list("game_coins", _dic);
        if (_game_coin_list != null && 0 < _game_coin_list.Count)
        {
            _st_game_coin_list = new List<st_game_coin>();

            foreach (Dictionary<string, object> _game_coin_dic in _game_coin_list)
            {
                st_game_coin _game_coin = new st_game_coin();
                _game_coin.read(_game_coin_dic);
                _st_game_coin_list.Add(_game_coin);
            }
        }

        // Mode coins start from a new st_mode_coin(0) on every read, so nothing from an earlier
        // read is kept even when "mode_coins" is absent.
        _st_mode_coin = new st_mode_coin(0);
        Dictionary<string, object> _mode_coins_dic = json_dic_parse.parse_dic("mode_coins", _dic);
        if (_mode_coins_dic != null)
        {
            _st_mode_coin.read(_mode_coins_dic);
        }

        if (_game_coin_list != null && 0 < _game_coin_list.Count)
        {
            _st_game_coin_list = new List<st_game_coin>();   
            
            foreach (Dictionary<string, object> _game_coin_dic in _game_coin_list)
            {
                st_game_coin _game_coin = new st_game_coin();
                _game_coin.read(_game_coin_dic);
                _st_game_coin_list.Add(_game_coin);
            }
        }

        _st_delegate_avatar = json_dic_parse.parse_st_delegate_avatar("dlg", _dic);

        List<object> _party_list = json_dic_parse.parse_list("partys", _dic);
        if (_party_list != null && 0 < _party_list.Count)
        {
            // The list is replaced only when "partys" has entries; with none, the previous list
            // stays, and it is empty at first.
            _st_party_list = new List<st_party>();

            foreach (Dictionary<string, object> _party_dic in _party_list)
            {
                st_party _party = new st_party();
                _party.read(_party_dic);
                _st_party_list.Add(_party);
            }
        }

        // Quest and event info are recreated on every read, so a missing key leaves a freshly
        // constructed object rather than the earlier one.
        _quest_info = new quest_info();
        object quest_dic;
        if (_dic.TryGetValue("quest", out quest_dic) == true)
        {
            _quest_info.read((Dictionary<string, object>)quest_dic);
        }

        _event_info = new event_info();
        object events;
        if (_dic.TryGetValue("events", out events) == true)
        {
            // The events value may arrive as a list or as a dictionary, and the event_info.read
            // overload is chosen by exact runtime type; any other type leaves the new event_info
            // unread.
            if (events.GetType() == typeof(List<object>))
                _event_info.read((List<object>)events);
            else if (events.GetType() == typeof(Dictionary<string, object>))
                _event_info.read((Dictionary<string, object>)events);
        }

        Dictionary<string, object> _ticket_dic = json_dic_parse.parse_dic("ticket", _dic);
        // Ticket and vip read into the objects created at declaration, and an empty or missing
        // dictionary leaves their earlier values in place.
        if (_ticket_dic != null && 0 < _ticket_dic.Count)
        {
            _st_ticket.read(_ticket_dic);
        }

        Dictionary<string, object> _vip_dic = json_dic_parse.parse_dic("vip", _dic);
        if (_vip_dic != null && 0 < _vip_dic.Count)
        {
            _st_vip.read(_vip_dic);
        }

        Dictionary<string, object> _first_purchase_dic = json_dic_parse.parse_dic("first_purchase", _dic);
        if (_first_purchase_dic != null && 0 < _first_purchase_dic.Count)
        {
            // The first-purchase parts "acc" and "day" each get a new st_event_record only when
            // their own sub-dictionary is non-empty.
            Dictionary<string, object> _acc_dic = json_dic_parse.parse_dic("acc", _first_purchase_dic);
            if (_acc_dic != null && 0 < _acc_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_acc_dic);
                _st_first_purchase._account_st_event_record = _event_record;
            }

            Dictionary<string, object> _day_dic = json_dic_parse.parse_dic("day", _first_purchase_dic);
            if (_day_dic != null && 0 < _day_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_day_dic);
                _st_first_purchase._day_st_event_record = _event_record;
            }
        }

        _st_guild_mercenary_summon_records = json_dic_parse.parse_ipacket<st_guild_mercenary_summon_records>("guild_summon_recs", _dic);

        Dictionary<string, object> _friedly_shop_dic = json_dic_parse.parse_dic("sfp", _dic);
        // The friendly-shop info is rebuilt only when "sfp" has entries; otherwise the earlier
        // object, or null, remains.
        if (_friedly_shop_dic != null && 0 < _friedly_shop_dic.Count)
        {
            _st_shop_friendly_info = new st_shop_friendly_info();
            _st_shop_friendly_info.read(_friedly_shop_dic);
        }
    }

    /// <summary>
    /// Applies a server delta, and a null _info does nothing. Any numeric field of _info equal to
    /// long.MaxValue is skipped. For the rest, _b_inc true adds the value to the current one and
    /// false replaces it. Example: coin 500 with _info._coin 120 becomes 620 when _b_inc is set and
    /// 120 when it is not. Parts held as dictionaries are skipped when null or empty.
    /// </summary>
    public void set_st_player_update(st_player_update _info, game_coin_mng _game_coin_mng, schedule.event_scheduler _event_scheduler)
    {
        if (_info == null) return;

        if (_info._growth_package_provide_level != long.MaxValue)
        {
            // With _b_inc the delta is added even to the initial -1, so a delta of 3 on -1 gives
            // 2.
            _growth_package_provide_level = _info._b_inc ? _growth_package_provide_level + _info._growth_package_provide_level : _info._growth_package_provide_level;
        }

        if (_info._cash != long.MaxValue)
        {
            _cash = (ObscuredULong)(_info._b_inc ? ((long)_cash + _info._cash) : _info._cash);
        }

        if (_info._coin != long.MaxValue)
        {
            _coin = (ObscuredULong)(_info._b_inc ? ((long)_coin + _info._coin) : _info._coin);
        }

        if (_info._honor_point != long.MaxValue)
        {
            _honor_point = (ObscuredULong)(_info._b_inc ? ((long)_honor_point + _info._honor_point) : _info._honor_point);
        }

        // Stamina, skill point and energy are stored as decimal strings in the st_game_coin
        // entries of _st_game_coin_list, found by _type, and the three blocks follow the same
        // steps.
        if (_info._stamina != long.MaxValue)
        {
            int before_count = 0;
            st_game_coin _game_coin = _st_game_coin_list.Find(_st_game_coin => _st_game_coin._type == "STAMINA");
            if (_game_coin != null)
            {
                // _s and _e are the counts before and after the change, so before_count ends up as
                // their difference, not the old count. Example: "30" with _b_inc and 5 gives "35"
                // and a difference of 5; a replace with 20 gives a difference of -10.
                int _s = int.Parse(_game_coin._count);
                _game_coin._count = _info._b_inc ? (uint.Parse(_game_coin._count) + _info._stamina).ToString() : _info._stamina.ToString();
                int _e = int.Parse(_game_coin._count);

                before_count = _e - _s;
            }

            // A positive difference is added to the live game_coin through add_coin, and a zero or
            // negative one resets its schedule to the new count with DateTime.MinValue. The two
            // parameters only gate this step: the coin and the scheduler actually used come from
            // web.singleton.
            if (0 < before_count && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("STAMINA");
                if (_st_game_coin != null)
                {
                    _st_game_coin.add_coin(before_count, web.singleton.m_event_scheduler);
                }
            }
            else if (_game_coin != null && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("STAMINA");
                if (_st_game_coin != null)
                {
                    _st_game_coin.reset_schedule(uint.Parse(_game_coin._count), DateTime.MinValue, web.singleton.m_event_scheduler);
                }
            }
        }

        // Same steps as the stamina block, applied to the "SP" entry.
        if (_info._skillpoint != long.MaxValue)
        {
            int before_count = 0;
            st_game_coin _game_coin = _st_game_coin_list.Find(_st_game_coin => _st_game_coin._type == "SP");
            if (_game_coin != null)
            {
                int _s = int.Parse(_game_coin._count);
                _game_coin._count = _info._b_inc ? (uint.Parse(_game_coin._count) + _info._skillpoint).ToString() : _info._skillpoint.ToString();
                int _e = int.Parse(_game_coin._count);

                before_count = _e - _s;
            }

            if (0 < before_count && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("SP");
                if (_st_game_coin != null)
                {
                    _st_game_coin.add_coin(before_count, web.singleton.m_event_scheduler);
                }
            }
            else if (_game_coin != null && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("SP");
                if (_st_game_coin != null)
                {
                    _st_game_coin.reset_schedule(uint.Parse(_game_coin._count), DateTime.MinValue, web.singleton.m_event_scheduler);
                }
            }
        }

        // Same steps as the stamina block, applied to the "ENERGY" entry.
        if (_info._energy != long.MaxValue)
        {
            int before_count = 0;
            st_game_coin _game_coin = _st_game_coin_list.Find(_st_game_coin => _st_game_coin._type == "ENERGY");
            if (_game_coin != null)
            {
                int _s = int.Parse(_game_coin._count);
                _game_coin._count = _info._b_inc ? (uint.Parse(_game_coin._count) + _info._energy).ToString() : _info._energy.ToString();
                int _e = int.Parse(_game_coin._count);

                before_count = _e - _s;
            }

            if (0 < before_count && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("ENERGY");
                if (_st_game_coin != null)
                {
                    _st_game_coin.add_coin(before_count, web.singleton.m_event_scheduler);
                }
            }
            else if (_game_coin != null && _game_coin_mng != null && _event_scheduler != null)
            {
                game_coin _st_game_coin = web.singleton._user_info._game_coin_mng.get_game_coin("ENERGY");
                if (_st_game_coin != null)
                {
                    _st_game_coin.reset_schedule(uint.Parse(_game_coin._count), DateTime.MinValue, web.singleton.m_event_scheduler);
                }
            }
        }

        if (_info._exp != long.MaxValue)
        {
            _exp = (ObscuredULong)(_info._b_inc ? ((long)_exp + _info._exp) : _info._exp);
        }

        // Slot counts are widened to long for the add and narrowed back to ObscuredUInt.
        if (_info._avatar_slot != long.MaxValue)
        {
            _avartar_slot = (ObscuredUInt)(_info._b_inc ? ((long)_avartar_slot + _info._avatar_slot) : _info._avatar_slot);
        }

        if (_info._item_slot != long.MaxValue)
        {
            _inventory_slot = (ObscuredUInt)(_info._b_inc ? ((long)_inventory_slot + _info._item_slot) : _info._item_slot);
        }

        // New parties are appended; existing entries are not replaced or removed here.
        if (_info._added_st_partys != null && 0 < _info._added_st_partys.Count)
        {
            foreach (st_party _party in _info._added_st_partys)
            {
                _st_party_list.Add(_party);
            }
        }

        if (_info._update_st_ticket_dic != null && 0 < _info._update_st_ticket_dic.Count)
        {
            // int.MaxValue is passed to parse_int and then tested for, so a key that yields
            // int.MaxValue is treated as no change; the vip keys below work the same way.
            int _int_value = json_dic_parse.parse_int("ptc", _info._update_st_ticket_dic, int.MaxValue);
            if (_int_value != int.MaxValue)
            {
                _st_ticket._pass_ticket_left_count = _info._b_inc ? (_st_ticket._pass_ticket_left_count + _int_value) : _int_value;
            }
        }
        
        if (_info._update_st_vip_dic != null && 0 < _info._update_st_vip_dic.Count)
        {
            int _int_value = json_dic_parse.parse_int("exp", _info._update_st_vip_dic, int.MaxValue);
            if (_int_value != int.MaxValue)
            {
                // The sum or the new value is cast to uint before it is stored.
                _st_vip._exp = (uint)(_info._b_inc ? (_st_vip._exp + _int_value) : _int_value);
            }

            _int_value = json_dic_parse.parse_int("lv", _info._update_st_vip_dic, int.MaxValue);
            if (_int_value != int.MaxValue)
            {
                _st_vip._level = (uint)(_info._b_inc ? (_st_vip._level + _int_value) : _int_value);
            }

            // Each vip event record (exchange, charge, sp_charge, crusader) adds to or replaces
            // its count according to _b_inc, but takes the new _latest_unxs only when it is above
            // zero, so an update without a time keeps the previous one. Example: stored count 2
            // and time 1000, plus an increment of 1 with time 0, give count 3 and time 1000.
            Dictionary<string, object> _exchange_dic = json_dic_parse.parse_dic("exchange", _info._update_st_vip_dic);
            if (_exchange_dic != null && 0 < _exchange_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_exchange_dic);

                _st_vip._exchange_st_event_record._cnt = _info._b_inc ? (_st_vip._exchange_st_event_record._cnt + _event_record._cnt) : _event_record._cnt;
                if (0 < _event_record._latest_unxs)
                    _st_vip._exchange_st_event_record._latest_unxs = _event_record._latest_unxs;
            }

            // Same merge as the exchange record.
            Dictionary<string, object> _charge_dic = json_dic_parse.parse_dic("charge", _info._update_st_vip_dic);
            if (_charge_dic != null && 0 < _charge_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_charge_dic);

                _st_vip._charge_st_event_record._cnt = _info._b_inc ? (_st_vip._charge_st_event_record._cnt + _event_record._cnt) : _event_record._cnt;
                if (0 < _event_record._latest_unxs)
                    _st_vip._charge_st_event_record._latest_unxs = _event_record._latest_unxs;
            }

            // Same merge as the exchange record.
            Dictionary<string, object> _sp_charge_dic = json_dic_parse.parse_dic("sp_charge", _info._update_st_vip_dic);
            if (_sp_charge_dic != null && 0 < _sp_charge_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_sp_charge_dic);

                _st_vip._sp_charge_st_event_record._cnt = _info._b_inc ? (_st_vip._sp_charge_st_event_record._cnt + _event_record._cnt) : _event_record._cnt;
                if (0 < _event_record._latest_unxs)
                    _st_vip._sp_charge_st_event_record._latest_unxs = _event_record._latest_unxs;
            }

            // Same merge as the exchange record.
            Dictionary<string, object> _corsuder_dic = json_dic_parse.parse_dic("crusader", _info._update_st_vip_dic);
            if (_corsuder_dic != null && 0 < _corsuder_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_corsuder_dic);

                _st_vip._crusader_st_event_record._cnt = _info._b_inc ? (_st_vip._crusader_st_event_record._cnt + _event_record._cnt) : _event_record._cnt;
                if (0 < _event_record._latest_unxs)
                    _st_vip._crusader_st_event_record._latest_unxs = _event_record._latest_unxs;
            }
        }

        // Mode coins merge through st_mode_coin.update with the same _b_inc flag.
        if (_info._update_st_mode_coins != null && 0 < _info._update_st_mode_coins.Count)
        {
            _st_mode_coin.update(_info._b_inc, _info._update_st_mode_coins);
        }

        if (_info._update_st_pay_missions != null)
        {
            // Pay missions, attendance and friendly-shop info are created on first use when read
            // found none, then updated in place.
            if (_st_pay_missions == null)
                _st_pay_missions = new st_pay_missions();
            _st_pay_missions.update(_info._update_st_pay_missions);
        }

        // First-purchase updates only move the _latest_unxs of the existing account and day
        // records, and only when the new time is above zero; counts stay as read.
        if (_info._update_st_first_purchase_dic != null && 0 < _info._update_st_first_purchase_dic.Count)
        {
            Dictionary<string, object> _acc_dic = json_dic_parse.parse_dic("acc", _info._update_st_first_purchase_dic);
            if (_acc_dic != null && 0 < _acc_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_acc_dic);
                if (0 < _event_record._latest_unxs)
                    _st_first_purchase._account_st_event_record._latest_unxs = _event_record._latest_unxs;
            }

            Dictionary<string, object> _day_dic = json_dic_parse.parse_dic("day", _info._update_st_first_purchase_dic);
            if (_day_dic != null && 0 < _day_dic.Count)
            {
                st_event_record _event_record = new st_event_record();
                _event_record.read(_day_dic);
                if (0 < _event_record._latest_unxs)
                    _st_first_purchase._day_st_event_record._latest_unxs = _event_record._latest_unxs;
            }
        }

        if (_info._update_st_attend_info != null)
        {
            if (_st_attend_info == null)
                _st_attend_info = new st_attend_info();
            // Attendance is re-read in full from the update's source dictionary rather than merged
            // field by field.
            _st_attend_info.read(_info._update_st_attend_info._src_dic);
        }

        if (_info._update_st_shop_friendly_info != null)
        {
            if (_st_shop_friendly_info == null)
                _st_shop_friendly_info = new st_shop_friendly_info();
            _st_shop_friendly_info.read(_info._update_st_shop_friendly_info);
        }
    }
}
}
