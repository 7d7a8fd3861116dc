/*
 * Looks up and builds party records for regular and team PVP. Lookups search a party list by team
 * index; when nothing matches they report an error and return null.
 * create_st_party_with_avatar_team copies the team index, the leader and the member ids from a
 * live avatar team. get_dps_from_st_opponent feeds the opponent's defense party lookup into the
 * DPS helper in util_user_data.
 */
using System.Collections.Generic;
using FenteRio;

public class util_st_party
{
    public static st_party get_st_party_from_user_info(user_info p_user_ifo, int p_team_index)
    {
        int _z_st_team_index = p_team_index;

        // Find returns the first party whose _team equals the index, so any later duplicates are
        // ignored.
        st_party _z_st_party = p_user_ifo._st_party_list.Find(y => y._team == _z_st_team_index);

        if (null == _z_st_party)
        {
            log_reporter.ReportError("there is no st_party with team_index = " + _z_st_team_index);
            return null;
        }

        return _z_st_party;
    }

    public static st_party create_st_party_with_avatar_team(obj_avatar_team p_avatar_team)
    {
        st_party _z_party = new st_party();
        _z_party._team = (uint)p_avatar_team.get_team_index();
        _z_party._leader_idx = p_avatar_team.get_team_leader_index();
        // The leader id is set only when the leader index is not -1 and the leader avatar exists.
        // Otherwise _leader_id keeps its default.
        if (_z_party._leader_idx != -1)
        {
            obj_container _z_obj_container = p_avatar_team.get_team_leader_avatar();
            if (null != _z_obj_container)
            {
                _z_party._leader_id = _z_obj_container.get_avatar_db_id();
            }
        }
        // Member ids are written directly into the party's _array through the ref argument.
        p_avatar_team.get_team_members_db_id_list(ref _z_party._array);
        return _z_party;
    }

    public static st_party get_pvp_defense_pary_from_user_info(user_info p_user_info)
    {
        return p_user_info._st_party_pvp;
    }

    public static List<st_party> get_team_pvp_defense_party_list_from_user_info(user_info p_user_info)
    {
        return p_user_info._st_party_tpvp_list;
    }

    public static st_party get_pvp_defense_pary_from_st_party_list(List<st_party> p_st_party_list)
    {
        // Logs but still returns null when no party has the opponent defense team index, so
        // callers must check the result.
        st_party _z_party = p_st_party_list.Find(p_element => p_element._team == Constant.Logic._pvp_opponents_defense_team_index__from_st_opponent);
        if (null == _z_party)
        {
            log_reporter.ReportError("there is no opponents pvp defense team in st_opponent");
        }
        return _z_party;
    }

    public static st_party get_pvp_defense_pary_from_st_opponent(st_opponent p_st_opponent)
    {
        st_party _z_party = p_st_opponent._user_info._st_party_list.Find(p_element => p_element._team == Constant.Logic._pvp_opponents_defense_team_index__from_st_opponent);
        if (null == _z_party)
        {
            log_reporter.ReportError("there is no opponents pvp defense team in st_opponent");
        }
        return _z_party;
    }

    public static bool get_dps_from_st_opponent(st_opponent p_st_opponent, ref int p_dps)
    {
        user_info _z_user_info = p_st_opponent._user_info;
        st_party _z_party = get_pvp_defense_pary_from_st_opponent(p_st_opponent);
        if (null == _z_party)
        {
            return false;
        }

        // The user info passed on is the opponent's own, taken from the same st_opponent as the
        // party.
        return util_user_data.get_pvp_depense_team_dps_from_st_party(_z_user_info, _z_party, ref p_dps);
    }

    /// <summary>
    /// p_index_offset is passed through unchanged as the team index.
    /// </summary>
    public static st_party get_team_pvp_defense_party_from_st_opponent_user_info(user_info p_user_info, int p_index_offset)
    {
        st_party _z_party = get_st_party_from_user_info(p_user_info, p_index_offset);

        return _z_party;
    }
}
