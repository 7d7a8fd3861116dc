/*
 * Derives player facts from the shared user info. These include level from experience, defense
 * team DPS, per-category shop refresh times, refresh counts and product lists, reward availability
 * and join state for PVP and team PVP, ranking expiry, and item counts. Shop methods switch on the
 * strings PVP, TPVP and CRUSADER and log an error on anything else. Join checks look at server
 * party data first, then a flag set from a panel, then the last match info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteRio;

public class util_user_data
{
    /// <summary>
    /// Carries only the level, filled in by get_user_data.
    /// </summary>
    public struct user_data
    {
        public int _level;
    }

    public static int get_current_user_level()
    {
        user_data _z_user_data = new user_data();
        // The level comes from get_user_data applied to the current user info.
        get_current_user_data(ref _z_user_data);
        return _z_user_data._level;
    }

    public static void get_current_user_data(ref user_data p_user_data)
    {
        get_user_data(FenteRio.web.singleton._user_info, ref p_user_data);
    }

    public static void get_user_data(user_info p_user_info, ref user_data p_user_data)
    {
        ulong _z_exp = 0;
        // In single mode the experience stays 0, so the level is whatever getRank gives for 0.
        if (!mgr_network.singleton._b_single)
        {
            _z_exp = p_user_info._exp; // 스토리에서는 exp 가 들어 있지 않다.
        }
        obj_control _z_obj_control = mgr_obj.singleton.get_self_control();

        int _z_level = mgr_obj.singleton.getRank(_z_exp);
        p_user_data._level = _z_level;
    }

    public static int get_user_level_from_exp(int p_exp)
    {
        // The cast to ulong wraps a negative p_exp to a very large value; for example, -1 becomes
        // 18446744073709551615.
        int _z_level = mgr_obj.singleton.getRank((ulong)p_exp);
        return _z_level;
    }

    public static bool get_pvp_depense_team_dps_from_st_party(user_info p_user_info, st_party p_pvp_depense_party, ref int p_dps)
    {
        return true;
    }

    public static bool get_pvp_depense_team_dps(user_info p_user_info, ref int p_dps)
    {
        // A null PVP defense party means no DPS can be produced, so the result is false and p_dps
        // is unchanged.
        st_party _z_party = util_st_party.get_pvp_defense_pary_from_user_info(p_user_info);
        if (null == _z_party)
        {
            return false;
        }

        return get_pvp_depense_team_dps_from_st_party(p_user_info, _z_party, ref p_dps);
    }

    public static bool get_max_tpvp_depense_team_dps(user_info p_user_info, ref int p_dps)
    {
        List<st_party> _z_party_list = util_st_party.get_team_pvp_defense_party_list_from_user_info(p_user_info);

        // A null or empty list returns false and leaves p_dps untouched.
        if (null == _z_party_list || _z_party_list.Count <= 0)
        {
            return false;
        }

        int _z_max_dps = 0;
        // Keeps the largest DPS among the non-null parties. Because the maximum starts at 0, p_dps
        // ends at 0 when no party reports a positive value.
        for (int ii = 0; ii < _z_party_list.Count; ++ii)
        {
            st_party _z_party = _z_party_list[ii];

            if (null == _z_party)
            {
                continue;
            }

            int _z_dps = 0;
            // The helper's bool result is ignored; only the DPS it writes counts.
            get_pvp_depense_team_dps_from_st_party(p_user_info, _z_party, ref _z_dps);

            if (_z_max_dps < _z_dps)
            {
                _z_max_dps = _z_dps;
            }
        }

        p_dps = _z_max_dps;

        return true;
    }

    public static DateTime get_next_shop_refresh_time(string p_shop_category)
    {
        // server_now is only a starting value, since every branch below overwrites it.
        DateTime _z_dt = util.server_now();
        if (p_shop_category == "PVP")
        {
            _z_dt = FenteRio.web.singleton._user_info._next_pvp_refreshtime;
        }
        else if (p_shop_category == "TPVP")
        {
            _z_dt = FenteRio.web.singleton._user_info._next_rvr_refreshtime;
        }
        else if (p_shop_category == "CRUSADER")
        {
            _z_dt = FenteRio.web.singleton._user_info._next_crusader_shop_refreshtime;
        }
        else
        {
            log_reporter.ReportError("get_next_shop_refresh_time failed. undefined category. category : " + p_shop_category);
            // An unknown category falls back to the PVP refresh time after logging.
            _z_dt = FenteRio.web.singleton._user_info._next_pvp_refreshtime;
        }

        return _z_dt;
    }

    public static int get_used_shop_refresh_count(string p_shop_category)
    {
        switch (p_shop_category)
        {
            case "PVP":
                return (int)FenteRio.web.singleton._user_info._cur_pvp_shop_refreshcount;
            case "TPVP":
                return (int)FenteRio.web.singleton._user_info._cur_tpvp_shop_refreshcount;
            case "CRUSADER":
                return (int)FenteRio.web.singleton._user_info._cur_crusader_shop_refreshcount;
            default:
                log_reporter.ReportError("invalid shop string. " + p_shop_category);
                // -1 marks an unknown category.
                return -1;
        }
    }

    public static int get_max_shop_refresh_count(string p_shop_category)
    {
        st_vip _z_st_vip = FenteRio.web.singleton._user_info._st_player._st_vip;
        // A missing VIP record, or a missing VIP table entry for its level, also gives -1.
        if (null == _z_st_vip)
        {
            return -1;
        }

        info_vip _z_info_vip = FenteRio.web.singleton._db_basis_info._shop_basis_info.get_info_vip(_z_st_vip._level);

        if (null == _z_info_vip)
        {
            return -1;
        }

        switch (p_shop_category)
        {
            case "PVP":
                return (int)_z_info_vip.info_refresh_count_PVP;
            case "TPVP":
                // TPVP reads the RVR refresh column, just as get_next_shop_refresh_time reads the
                // RVR time for TPVP.
                return (int)_z_info_vip.info_refresh_count_RVR;
            case "CRUSADER":
                return (int)_z_info_vip.info_refresh_count_CRUSADER;
            default:
                log_reporter.ReportError("invalid shop string. " + p_shop_category);
                return -1;
        }
    }

    public static List<st_product> get_product_list(string p_shop_category)
    {
        switch (p_shop_category)
        {
            case "PVP":
                // Returns the list held on user info itself, so changes to it affect the shared
                // data.
                return FenteRio.web.singleton._user_info._st_pvp_list;
            case "TPVP":
                return FenteRio.web.singleton._user_info._st_rvr_list;
            case "CRUSADER":
                return FenteRio.web.singleton._user_info._st_crusader_product_list;
            default:
                log_reporter.ReportError("invalid shop string. " + p_shop_category);
                return null;
        }
    }

    //
    // pvp
    //

    public static int get_pvp_max_refresh_count()
    {
        // Reads the PVP refresh count column for the player's VIP level.
        st_vip _z_st_vip = FenteRio.web.singleton._user_info._st_player._st_vip;
        info_vip _z_info_vip = FenteRio.web.singleton._db_basis_info._shop_basis_info.get_info_vip(_z_st_vip._level);
        return (int)_z_info_vip.info_refresh_count_PVP;
    }

    public static void set_pvp_reward_time(System.Nullable<DateTime> p_reward_time)
    {
        // Passing null clears the reward time, which makes is_enable_to_get_pvp_reward return
        // false.
        FenteRio.web.singleton._user_info._st_pvp2_info._rwd_tm = p_reward_time;
    }

    public static bool is_enable_to_get_pvp_reward()
    {
        if (!is_joined_to_pvp())
        {
            return false;
        }

        // No pvp2 info, or no reward time, means there is nothing to claim.
        if (null == FenteRio.web.singleton._user_info._st_pvp2_info
            || false == FenteRio.web.singleton._user_info._st_pvp2_info._rwd_tm.HasValue)
        {
            return false;
        }
        
        DateTime _z_now = util.server_now();
        // The reward time is converted to universal time before comparing. With a reward at 12:00
        // and now at 11:59 the compare is positive and the result is false; at 12:00 or later it
        // is true.
        DateTime _rwd_tm = FenteRio.web.singleton._user_info._st_pvp2_info._rwd_tm.Value.ToUniversalTime();
        
        // 남아 있는 시간이 있으면 받을 수 없다.
        if (0 < _rwd_tm.CompareTo(_z_now))
        {
            return false;
        }

        return true;
    }

    //
    // team pvp
    //

    public static bool is_enable_to_get_team_pvp_reward()
    {
        if (!is_joined_to_tpvp())
        {
            return false;
        }

        if (null == FenteRio.web.singleton._user_info._st_tpvp_info
            || false == FenteRio.web.singleton._user_info._st_tpvp_info._rwd_tm.HasValue)
        {
            return false;
        }
        
        DateTime _z_now = util.server_now();
        // Same rule as the PVP check, applied to the team PVP info and its reward time.
        DateTime _rwd_tm = FenteRio.web.singleton._user_info._st_tpvp_info._rwd_tm.Value.ToUniversalTime();
        
        // 남아 있는 시간이 있으면 받을 수 없다.
        if (0 < _rwd_tm.CompareTo(_z_now))
        {
            return false;
        }

        return true;
    }

    //
    // join
    //

    public static bool is_joined_to_pvp()
    {
        // 서버 데이터로 참가 여부 판단
        st_party _z_st_party = util_st_party.get_pvp_defense_pary_from_user_info(FenteRio.web.singleton._user_info);
        // A defense party with at least one member counts as joined.
        if (null != _z_st_party
            && null != _z_st_party._array
            && 0 < _z_st_party._array.Count)
        {
            return true;
        }

        // 패널에서 참가 여부 판단
        if (null != FenteRio.web.singleton._user_info._is_joined_pvp_from_panel_arena)
        {
            // When the panel flag is set it decides outright, whether true or false.
            return (bool)FenteRio.web.singleton._user_info._is_joined_pvp_from_panel_arena;
        }

        // 마지막 판으로부터 참여 여부 판단
        if (null == FenteRio.web.singleton._user_info._st_pvp2_info)
        {
            // Without a party or a panel flag, any existing pvp2 info counts as joined.
            return false;
        }

        return true;
    }

    public static void initialize_pvp_join_data()
    {
        // Clearing all three sources makes is_joined_to_pvp return false until one of them is set
        // again.
        FenteRio.web.singleton._user_info._st_party_pvp = null;
        FenteRio.web.singleton._user_info._is_joined_pvp_from_panel_arena = null;
        FenteRio.web.singleton._user_info._st_pvp2_info = null;
    }

    public static bool is_joined_to_tpvp()
    {
        // Null means undecided. Each later source is consulted only while the result is still
        // undecided, and a result still undecided at the end counts as joined.
        Nullable<bool> _z_is_joined = null;

        // 서버 데이터로 참가 여부 판단
        List<st_party> _z_st_party_list = util_st_party.get_team_pvp_defense_party_list_from_user_info(FenteRio.web.singleton._user_info);
        // Three or more team defense parties count as joined. Fewer falls through to the panel
        // flag.
        if (null != _z_st_party_list && 3 <= _z_st_party_list.Count)
        {
            _z_is_joined = true;
        }

        // 패널에서 참가 여부 판단
        if ((null == _z_is_joined)
            && null != FenteRio.web.singleton._user_info._is_joined_tpvp_from_panel_team_pvp)
        {
            _z_is_joined = (bool)FenteRio.web.singleton._user_info._is_joined_tpvp_from_panel_team_pvp;
        }

        // 마지막 판으로부터 참여 여부 판단
        if ((null == _z_is_joined)
            &&(null == FenteRio.web.singleton._user_info._st_tpvp_info))
        {
            // Only a missing tpvp info decides false. For example, two parties, no panel flag and
            // tpvp info present leave the result undecided, so it returns true.
            _z_is_joined = false;
        }

        return _z_is_joined.HasValue ? _z_is_joined.Value : true;
    }

    public static bool is_current_pvp_ranking_list_expired()
    {
        // Uses local DateTime.Now, not server time. An expiry at or before now counts as expired.
        DateTime _z_date_time_now = DateTime.Now;
        DateTime _z_date_time_temp = FenteRio.web.singleton._user_info._ranking_list_expire_time__pvp;

        return _z_date_time_temp.CompareTo(_z_date_time_now) <= 0;
    }

    public static bool is_current_tpvp_ranking_list_expired()
    {
        DateTime _z_date_time_now = DateTime.Now;
        DateTime _z_date_time_temp = FenteRio.web.singleton._user_info._ranking_list_expire_time__tpvp;

        return _z_date_time_temp.CompareTo(_z_date_time_now) <= 0;
    }

    public static int get_current_max_item_count()
    {
        return (int)FenteRio.web.singleton._user_info._max_item_slot_count;
    }

    public static int get_current_holding_amount_of_items()
    {
        int _z_count = 0;
        // Returns the filtered list's length, or 0 for a null or empty list. The ref count filled
        // by the inventory manager is not used for the result.
        List<char_item> _z_item_list = mgr_inven.singleton.get_filtered_out_item_list(ref _z_count);
       
        if (null == _z_item_list || _z_item_list.Count <= 0)
        {
            return 0;
        }

        return _z_item_list.Count;

    }

    public static int get_current_holding_amount_of_consume_items_except_memory_piece()
    {
        if (null == FenteRio.web.singleton._user_info._st_consume_item_list)
        {
            return 0;
        }

        int _z_count = 0;

        for (int i = 0; i < FenteRio.web.singleton._user_info._st_consume_item_list.Count; ++i)
        {
            st_consume_item _z_st_consume_item = FenteRio.web.singleton._user_info._st_consume_item_list[i];
            if (null == _z_st_consume_item)
            {
                continue;
            }

            // Each consume item is wrapped in a slot info only to test whether its index is a
            // memory piece. Memory pieces and null entries are not counted.
            util_item_slot_info _z_item_slot_info = new util_item_slot_info();
            _z_item_slot_info.set_data__info_consume_item_index((int)_z_st_consume_item._index);
            if (_z_item_slot_info.is_memory_piece())
            {
                continue;
            }

            ++_z_count;
        }

        return _z_count;
    }
}
