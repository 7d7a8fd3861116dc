/*
 * Helpers for the personal siege mode. They translate between local enums and the string codes in
 * invasion server data, build an enemy team from a matched mine's party, and answer questions
 * about the player's invasion state. Most read the user info singleton's _st_invasion directly, so
 * they reflect whatever is stored there at call time. Defeat checks combine each party's avatar
 * list with the match's avatar status dictionary, which is keyed by avatar db id.
 */
using System.Collections.Generic;

/// <summary>
/// Holds one matched mine record; it has no behavior of its own.
/// </summary>
public class util_personal_siege_opponent_info
{
    public FenteRio.st_invasion.st_match_mine _st_match_mine;
}

public class util_personal_siege
{
    #region A
    /// <summary>
    /// Maps the enum to the server mine code. Only gold has a code, so any other value logs an
    /// error and yields an empty string.
    /// </summary>
    public static string get_server_data_mine__from_resource_type(e_personal_siege_resource_type p_resource_type)
    {
        string resourceType = string.Empty;

        switch ( p_resource_type )
        {
            case e_personal_siege_resource_type.gold:
                {
                    resourceType = Constant.Logic._invasion_mine_type__gold;
                }
                break;

            default:
                {
                    log_reporter.ReportError("invalid _resource_type.");
                }
                break;
        }

        return resourceType;
    }

    /// <summary>
    /// Only the "COIN" code is known and maps to gold. An unrecognized code logs an error but still
    /// returns gold, so callers cannot tell the two apart.
    /// </summary>
    public static e_personal_siege_resource_type get_resource_type(FenteRio.st_invasion.st_mine p_st_mine)
    {
        switch ( p_st_mine._st_resource._resource_type )
        {
            case "COIN":
                return e_personal_siege_resource_type.gold;

            default:
                {
                    log_reporter.ReportError("invalid p_st_mine._st_resource._resource_type type.");
                    return e_personal_siege_resource_type.gold;
                }
        }
    }

    /// <summary>
    /// Spot codes S, M and L map to small, medium and large; anything else logs and falls back to
    /// small.
    /// </summary>
    public static e_personal_siege_resource_amount get_resource_amount(FenteRio.st_invasion.st_mine p_st_mine)
    {
        switch ( p_st_mine._st_resource._spot_type )
        {
            case "S":
                return e_personal_siege_resource_amount.small;

            case "M":
                return e_personal_siege_resource_amount.medium;

            case "L":
                return e_personal_siege_resource_amount.large;

            default:
                {
                    log_reporter.ReportError("invalid p_st_mine._st_resource._spot_type type.");
                    return e_personal_siege_resource_amount.small;
                }
        }
    }

    /// <summary>
    /// Reverse of get_resource_amount, using the Constant.Logic spot codes. An unlisted value logs
    /// and returns an empty string.
    /// </summary>
    public static string get_server_data_spot__from_resource_amount(e_personal_siege_resource_amount p_resource_amount)
    {
        string spotType = string.Empty;

        switch ( p_resource_amount )
        {
            case e_personal_siege_resource_amount.small:
                {
                    spotType = Constant.Logic._invasion_spot_type__small;
                }
                break;

            case e_personal_siege_resource_amount.medium:
                {
                    spotType = Constant.Logic._invasion_spot_type__medium;
                }
                break;

            case e_personal_siege_resource_amount.large:
                {
                    spotType = Constant.Logic._invasion_spot_type__large;
                }
                break;

            default:
                {
                    log_reporter.ReportError("invalid _resource_amount.");
                }
                break;
        }

        return spotType;
    }
    #endregion

    /// <summary>
    /// Builds the enemy team for one party of a matched mine. Every avatar shares one server-data
    /// object built from p_user_info, and null entries and failed creations are skipped. The
    /// match's saved statuses and the party's leader slot are then applied to the team.
    /// </summary>
    public static obj_avatar_team get_opponent_team(FenteRio.user_info p_user_info, FenteRio.st_invasion.st_match_mine p_st_match_mine, int p_party_index)
    {
        util_server_data_avatar serverData = new util_server_data_avatar();

        serverData.set_data__user_info__personal_siege_plunder(p_user_info);

        // The Dictionary indexer throws KeyNotFoundException when the match has no party at
        // p_party_index, unlike is_defeated_opponet_team, which checks ContainsKey first.
        FenteRio.st_invasion.st_party st_party = p_st_match_mine._st_party_dic[(uint)p_party_index];

        List<obj_container> avatarList = new List<obj_container>();

        if (st_party._st_avatar_list != null)
        {
            for ( int i = 0; i < st_party._st_avatar_list.Count; ++i)
            {
                FenteRio.st_avatar st_avatar = st_party._st_avatar_list[ i ];

                if ( st_avatar == null )
                    continue;

                // Avatars are created under the enemy root using the table id from the server
                // record.
                obj_container avatar = mgr_obj.singleton.create_char( st_avatar._info_avatar.info_id, mgr_obj.singleton._root_enemy );

                if ( null == avatar )
                {
                    log_reporter.ReportError("failed to create avatar container.");
                    continue;
                }

                avatar.set_st_avatar_in_user_info(st_avatar);
                avatar.set_avatar_server_data(serverData);

                util_avatar_stat.avatar_stat_data avatarStat = new util_avatar_stat.avatar_stat_data();
                util_avatar_stat.get_result_stat_from_obj_container_with_equip_weapon(avatar, ref avatarStat);
                
                avatarList.Add(avatar);
            }
        }

        obj_avatar_team team = new obj_avatar_team(Constant.Logic._team_index__personal_siege_enemy_team);
        team.register_avatar_container_from_list(avatarList);

        team.apply_avatar_status(p_st_match_mine._st_avatar_status_dic);

        team.set_team_leader_by_team_slot_index(st_party._leader_idx);

        return team;
    }
    

    /// <summary>
    /// Counts the player's mines, giving 0 when the invasion data or its list is absent.
    /// </summary>
    public static int get_number_of_active_produce_points()
    {
        FenteRio.st_invasion st_invasion = FenteRio.web.singleton._user_info._st_invasion;
        
        if (st_invasion == null)
            return 0;

        if (st_invasion._st_mine_list == null)
            return 0;

        return st_invasion._st_mine_list.Count;
    }

    /// <summary>
    /// The cap comes from the VIP table row for the player's VIP level. A missing VIP record or row
    /// gives 0.
    /// </summary>
    public static int get_max_produce_points()
    {
        FenteRio.st_vip st_vip = FenteRio.web.singleton._user_info._st_player._st_vip;

        if (st_vip == null)
            return 0;

        FenteRio.info_vip info_vip = FenteRio.web.singleton._db_basis_info._shop_basis_info.get_info_vip(st_vip._level);

        if (info_vip == null)
            return 0;
        
        return (int)info_vip.info_invasion_spot;
    }

    /// <summary>
    /// A party counts as defeated when it is missing or empty, or when every non-null avatar has a
    /// non-null status entry with hp at or below 0. An avatar with no status entry counts as still
    /// standing. With hp values 0 and 12 the result is false.
    /// </summary>
    public static bool is_defeated_opponet_team(int p_server_party_index)
    {
        FenteRio.st_invasion.st_match_mine st_match_mine = FenteRio.web.singleton._user_info._st_invasion._st_match_mine;

        if (st_match_mine == null)
            return true;

        if (!st_match_mine._st_party_dic.ContainsKey((uint)p_server_party_index))
            return true;
        
        FenteRio.st_invasion.st_party st_party = st_match_mine._st_party_dic[(uint)p_server_party_index];

        if (st_party == null ||
            st_party._st_avatar_list == null ||
            0 >= st_party._st_avatar_list.Count)
        {
            return true;
        }

        for ( int i = 0; i < st_party._st_avatar_list.Count; ++i)
        {
            FenteRio.st_avatar st_avatar = st_party._st_avatar_list[ i ];

            if (st_avatar == null)
                continue;

            if (!st_match_mine._st_avatar_status_dic.ContainsKey((string)st_avatar._id))
                return false;

            FenteRio.st_avatar_status st_avatar_status = st_match_mine._st_avatar_status_dic[(string)st_avatar._id];

            if (st_avatar_status == null)
                return false;

            if ( 0 < st_avatar_status._hp )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when every party other than the selected one is defeated. With parties 0, 1 and 2 and
    /// party 1 selected, parties 0 and 2 must both pass is_defeated_opponet_team.
    /// </summary>
    public static bool is_last_survive_opponent_team(int p_selected_server_party_index)
    {
        FenteRio.st_invasion.st_match_mine st_match_mine = FenteRio.web.singleton._user_info._st_invasion._st_match_mine;

        // battle mine initial is non status.
        if ( st_match_mine._st_avatar_status_dic == null ||
            0 >= st_match_mine._st_avatar_status_dic.Count )
        {
            // With no statuses yet, no party has lost anyone, so the selected party is last only
            // if it is the sole party.
            if (st_match_mine._st_party_dic.Count > 1)
                return false;

            return true;
        }

        foreach (KeyValuePair<uint, FenteRio.st_invasion.st_party> kv in st_match_mine._st_party_dic)
        {
            if ((long)kv.Key == p_selected_server_party_index) continue;

            if (!util_personal_siege.is_defeated_opponet_team((int)kv.Key))
                return false;
        }

        return true;
    }

    /// <summary>
    /// A reward is pending when the match carries gain content.
    /// </summary>
    public static bool has_plunder_reward()
    {
        FenteRio.st_invasion.st_match_mine st_match_mine = FenteRio.web.singleton._user_info._st_invasion._st_match_mine;

        if (st_match_mine == null)
            return false;

        return ( null != st_match_mine._gain_st_content );
    }

    /// <summary>
    /// Walks every avatar of every party in each of the player's mines and looks up the matching
    /// container on the self control by db id. It returns early when there is no self control or no
    /// mines.
    /// </summary>
    public static void update_personal_siege_defense_teams()
    {
        obj_control self_control = mgr_obj.singleton.get_self_control();

        if (null == self_control)
            return;

        List<FenteRio.st_invasion.st_mine> mineList = FenteRio.web.singleton._user_info._st_invasion._st_mine_list;

        if (mineList == null ||
            0 >= mineList.Count)
        {
            return;
        }

        for ( int i = 0; i < mineList.Count; ++i)
        {
            FenteRio.st_invasion.st_mine st_mine = mineList[ i ];

            if (st_mine == null)
                continue;

            foreach (FenteRio.st_invasion.st_party st_party in st_mine._st_party_dic.Values)
            {
                if (st_party == null ||
                    st_party._st_avatar_list == null ||
                    0 >= st_party._st_avatar_list.Count)
                {
                    continue;
                }

                for ( int j = 0; j < st_party._st_avatar_list.Count; ++j)
                {
                    FenteRio.st_avatar st_avatar = st_party._st_avatar_list[ j ];

                    if (st_avatar == null)
                        continue;

                    self_control.find_obj_container_with_db_id((string)st_avatar._id);
                }
            }
        }
    }
}
