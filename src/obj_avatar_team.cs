/*
 * Keeps one team of avatar containers in a fixed-size slot array and tracks its member count,
 * leader slot and identity. Server party data is wrapped when a team is built from a category, and
 * the team index that containers record their slot against is derived from the category.
 * Registration and unregistration keep the slot array, each container's per-team record and the
 * member count in step, and any change in the count clears the cached avatar set. For set skills,
 * build_set_info fills _mdic_set, and get_set_info and apply_set_skill read that map later, so
 * build_set_info has to run first. Crusader and personal-siege methods copy saved HP and cost onto
 * members and later collect the members whose values have changed.
 */
using System.Collections.Generic;
using UnityEngine;

public class obj_avatar_team
{
    /// <summary>
    /// Chooses both the team index offset and the server payload type in the category constructor;
    /// none is never handled there and takes the default branch.
    /// </summary>
    public enum e_team_category
    {
        normal,
        pvp_defense,
        pvp_attack,
        team_pvp_defense,
        crusader_offense,
        personal_siege_defense,
        none
    }

    ///////////////////////////////////////

    public info_skill _set_base_skill;

    /// <summary>
    /// Holds the active set skill that build_set_info() arms for five or more set members;
    /// process_set_active_skill and apply_set_active_skill only act while its _info is non-null.
    /// </summary>
    public char_skill _set_act_skill = new char_skill();

    /// <summary>
    /// Set to true only when build_set_info() finds and loads a valid active skill id, and reset to
    /// false at the start of every build_set_info() call.
    /// </summary>
    public bool _b_act_set_skill = false;
    public bool _b_act_set_skill_auto = false;

    /// <summary>
    /// Returned by get_respawn_group.
    /// </summary>
    public int _team_pos_group = 0;

    /// <summary>
    /// Shared across every instance: each call to initialize_avatar_team takes the next value, so
    /// the first team built gets guid 0, the next gets 1, and so on.
    /// </summary>
    private static int _current_guid = 0;

    /// <summary>
    /// Stays -1 until initialize_avatar_team runs; it is the key that containers use to record
    /// their slot in this team.
    /// </summary>
    private int _team_index = -1;
    private int _guid = -1;
    private obj_container[] _lst_avatar_container = null;
    /// <summary>
    /// Holds -1 while the team has no leader; otherwise it is a slot index into
    /// _lst_avatar_container.
    /// </summary>
    private int _leader_index = -1;
    private bool _active_team = false;
    /// <summary>
    /// Changes only through increase_ and decrease_number_of_members, plus the decrement in
    /// reset_container, and is_empty_team reads it instead of scanning the slots.
    /// </summary>
    private int _number_of_members = 0;

    //////////////////
    private bool _avatar_set_checked = false;
    /// <summary>
    /// Cache filled by get_info_avatar_set; _avatar_set_checked says whether the cache is current,
    /// including when the cached answer is null.
    /// </summary>
    private info_avatar_set _info_avatar_set = null;
    private e_team_category _category = e_team_category.normal;
    private util_server_data_team _server_data = null;

    /// <summary>
    /// Scratch buffer reused by get_enable_fellowship_slot so that no list is allocated on each
    /// call.
    /// </summary>
    private List<int> _lst_temp = new List<int>();

    /// <summary>
    /// Scratch list of passive set-skill ids built by apply_set_skill.
    /// </summary>
    private List<int> _lst_temp_set_skill = new List<int>();

    /// <summary>
    /// Maps set id to the members carrying that set id; each build_set_info overload rebuilds it,
    /// and get_set_info and apply_set_skill read whatever the last build left behind.
    /// </summary>
    private MultiDictionary<int, obj_container> _mdic_set = new MultiDictionary<int, obj_container>();


    /// <summary>
    /// Builds a team with an empty server-data wrapper and the given team index; its category stays
    /// normal.
    /// </summary>
    public obj_avatar_team(int p_team_index)
    {
        _server_data = new util_server_data_team();
        initialize_avatar_team(p_team_index);
    }

    /// <summary>
    /// Wraps p_server_data in the payload type that matches the category and adds p_offset to that
    /// category's base index. An unknown category is logged and keeps the base 999, so p_offset 2
    /// would give index 1001 with _server_data left null.
    /// </summary>
    public obj_avatar_team(e_team_category p_team_category, object p_server_data, int p_offset = 0)
    {
        int team_index = 999;
        switch (p_team_category)
        {
            case e_team_category.pvp_defense:
                _server_data = new util_server_data_team((FenteRio.st_party)p_server_data);
                team_index = Constant.Logic._team_index__pvp_defense_team;
                break;
            case e_team_category.pvp_attack:
                _server_data = new util_server_data_team((FenteRio.st_party)p_server_data);
                team_index = Constant.Logic._team_index__pvp_attack_team;
                break;
            case e_team_category.normal:
                _server_data = new util_server_data_team((FenteRio.st_party)p_server_data);
                team_index = Constant.Logic._team_index__normal_dungeon;
                break;
            case e_team_category.team_pvp_defense:
                _server_data = new util_server_data_team((FenteRio.st_party)p_server_data);
                team_index = Constant.Logic._team_index__team_pvp_defense_team;
                break;
            case e_team_category.crusader_offense:
                _server_data = new util_server_data_team((FenteRio.st_party)p_server_data);
                team_index = Constant.Logic._team_index__crusader_my_team;
                break;
            case e_team_category.personal_siege_defense:
                // Only this category carries an invasion party payload. All the others cast to
                // FenteRio.st_party, so a mismatched object throws InvalidCastException here.
                _server_data = new util_server_data_team((FenteRio.st_invasion.st_party)p_server_data);
                team_index = Constant.Logic._team_index__personal_siege_defense_team;
                break;
            default:
                log_reporter.ReportError("unexpected team category. " + p_team_category.ToString());
                break;
        }

        // The offset lets several teams of one category have distinct team indexes.
        team_index += p_offset;

        initialize_avatar_team(team_index);

        // Has to come after initialize_avatar_team, because that call resets _category to normal.
        _category = p_team_category;
    }

    /// <summary>
    /// Asks mgr_obj to remove each container by cid and then nulls the slot. This writes to the
    /// array directly, so _number_of_members and _leader_index keep their old values.
    /// </summary>
    public void remove_all_avatar()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                mgr_obj.singleton.remove_container_obj_by_cid(con.get_cid(), false);
            }
            _lst_avatar_container[i] = null;
        }
    }

    /// <summary>
    /// Applies the same friendship value to every occupied slot.
    /// </summary>
    public void set_friendship(e_friendship p_val)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.set_friend(p_val);
            }
        }
    }

    /// <summary>
    /// 십자군.
    /// </summary>
    public void build_crusader(Dictionary<string, FenteRio.st_avatar_status> p_dic)
    {
        //코스트 /hp 조정
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                // Three cases are possible. A saved status with HP 0 or less marks the member
                // dead. A key mapped to null leaves the member untouched. A member with no key
                // starts at full HP with its active skill's cost.
                if (p_dic.ContainsKey(con.get_avatar_db_id()))
                {
                    FenteRio.st_avatar_status temp = p_dic[con.get_avatar_db_id()];
                    if (temp != null)
                    {
                        // The maximum HP is always taken from the live stats, while current HP and
                        // cost come from the saved status.
                        con._crusader_max_hp = (int)con.get_hp_max();
                        con._crusader_cost = temp._cost;
                        con._crusader_hp = temp._hp;
                        if (temp._hp <= 0)
                            con.set_dead(true);
                    }
                    else
                        continue;
                }
                else
                {
                    con._crusader_max_hp = (int)con.get_hp_max();
                    con._crusader_cost = con._skill._active.get_skill_cost();
                    con._crusader_hp = (int)con.get_hp_max();
                }
            }
        }
    }

    /// <summary>
    /// 십자군. 업데이트 되는 값들을 리스트로 만들어 줌.
    /// </summary>
    public void get_lst_update_crusader(ref FenteRio.st_avatar_status_list p_list, ref Dictionary<string, string> p_avatar_name_list_for_debuging)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                // Skips a member whose cost still matches the skill's current cost and whose
                // recorded HP is not above its live HP. For example, recorded 500 and live 500 is
                // skipped, while recorded 500 and live 400 is reported after calc_crusader_value.
                if ((con._crusader_cost == (int)con._skill._active._current_cost) && (con._crusader_hp <= con.get_hp()))
                    continue;

                con.calc_crusader_value();
                p_list.set_status(con.get_avatar_db_id(), con._crusader_hp, con._crusader_cost);
                if (p_avatar_name_list_for_debuging != null)
                    p_avatar_name_list_for_debuging.Add(con.get_avatar_db_id(), con.get_avatar_name());
            }
        }
    }

    /// <summary>
    /// 개인 침공.
    /// </summary>
    public void build_personal_siege(Dictionary<string, FenteRio.st_avatar_status> p_dic)
    {
        //코스트 /hp 조정
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (p_dic.ContainsKey(con.get_avatar_db_id()))
                {
                    FenteRio.st_avatar_status temp = p_dic[con.get_avatar_db_id()];
                    if (temp != null)
                    {
                        con._crusader_max_hp = (int)con.get_hp_max();
                        con._crusader_cost = temp._cost;
                        con._crusader_hp = temp._hp;
                        if (temp._hp <= 0)
                            con.set_dead(true);
                    }
                    else
                        continue;
                }
                else
                {
                    con._crusader_max_hp = (int)con.get_hp_max();
                    con._crusader_cost = con._skill._active.get_skill_cost();
                    con._crusader_hp = (int)con.get_hp_max();
                }
            }
        }
    }

    /// <summary>
    /// 개인 침공. 업데이트 되는 값들을 리스트로 만들어 줌.
    /// </summary>
    public void get_lst_update_personal_siege(ref FenteRio.st_avatar_status_list p_list, ref Dictionary<string, string> p_avatar_name_list_for_debuging)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if ((con._crusader_cost == (int)con._skill._active._current_cost) && (con._crusader_hp <= con.get_hp()))
                    continue;

                con.calc_crusader_value();
                p_list.set_status(con.get_avatar_db_id(), con._crusader_hp, con._crusader_cost);
                if (p_avatar_name_list_for_debuging != null)
                    p_avatar_name_list_for_debuging.Add(con.get_avatar_db_id(), con.get_avatar_name());
            }
        }
    }

    /// <summary>
    /// Only records the slot index and does not call set_leader on any container. If p_con is not
    /// in the team, the index keeps its previous value.
    /// </summary>
    public void set_leader_by_con(obj_container p_con)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (p_con == con)
                {
                    _leader_index = i;
                }
            }
        }
    }

    /// <summary>
    /// Works out the passive set skill the way build_set_info() does, but does not change
    /// _set_base_skill or the active set-skill state. When a set qualifies and its skill list is
    /// not empty, it appends that set's members to p_lst even if no skill is returned afterwards.
    /// </summary>
    public info_skill build_set_info(ref List<obj_container> p_lst)
    {
        info_avatar_set set_info = null;

        _mdic_set.Clear();

        //돌면서 셋인포 체크후 딕셔너리에 넣어준다. 이때 셋 id도 구해둔다.
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                int set_id = con.get_set_id();

                // Members with set id 0 or less, or whose set is missing from the avatar table,
                // are left out of the map.
                if (set_id > 0)
                {
                    info_avatar_set set = table_avatar.singleton.find_avatar_set(set_id);
                    if (set != null)
                    {
                        _mdic_set.Add(set_id, con);
                    }
                    else
                        continue;
                }
                else
                    continue;
            }
        }

        List<obj_container> work_lst = null;

        //딕셔너리 키iter 한후에 3명 이상이면 셋 스킬 발동.
        foreach (int set_id in _mdic_set.Keys)
        {
            // Only the first key with three or more members is used. If no key qualifies, work_lst
            // is left pointing at the last list checked, but set_info stays null and the method
            // returns early.
            work_lst = _mdic_set[set_id];

            if (work_lst.Count >= 3)
            {
                set_info = table_avatar.singleton.find_avatar_set(set_id);
                break;
            }
        }

        if (set_info == null)
            return null;

        if (set_info.info_skill.Length == 0)
            return null;

        p_lst.AddRange(work_lst);


        int skill_id = 0;

        // The skill slot follows the member count: 3 members use info_skill[0], 4 use [1], and 5
        // or more use [2].
        if (work_lst.Count == 3)
        {
            skill_id = set_info.info_skill[0];
        }
        else if (work_lst.Count == 4)
        {
            skill_id = set_info.info_skill[1];
        }
        else if (work_lst.Count >= 5)
        {
            skill_id = set_info.info_skill[2];
        }

        if (skill_id <= 0)
            return null;

        info_skill skill = table_skill.singleton.find_data(skill_id);
        if (skill == null)
            return null;

        return skill;
    }

    /// <summary>
    /// Rebuilds _mdic_set and resolves the passive set skill into _set_base_skill. It also clears
    /// and then, for five or more members, arms the active set skill from info_skill[3].
    /// </summary>
    public info_skill build_set_info()
    {
        // Clears any earlier active set skill first, so a team that no longer qualifies ends up
        // with no active set skill.
        _set_act_skill.set_info(null);
        _b_act_set_skill = false;

        info_avatar_set set_info = null;

        _mdic_set.Clear();

        //돌면서 셋인포 체크후 딕셔너리에 넣어준다. 이때 셋 id도 구해둔다.
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                int set_id = con.get_set_id();

                if (set_id > 0)
                {
                    info_avatar_set set = table_avatar.singleton.find_avatar_set(set_id);
                    if (set != null)
                    {
                        _mdic_set.Add(set_id, con);
                    }
                    else
                        continue;
                }
                else
                    continue;
            }
        }

        List<obj_container> work_lst = null;

        //딕셔너리 키iter 한후에 3명 이상이면 셋 스킬 발동.
        foreach (int set_id in _mdic_set.Keys)
        {
            work_lst = _mdic_set[set_id];

            if (work_lst.Count >= 3)
            {
                set_info = table_avatar.singleton.find_avatar_set(set_id);
                break;
            }
        }

        if (set_info == null)
            return null;

        if (set_info.info_skill.Length == 0)
            return null;

        int skill_id = 0;

        if (work_lst.Count == 3)
        {
            skill_id = set_info.info_skill[0];
        }
        else if (work_lst.Count == 4)
        {
            skill_id = set_info.info_skill[1];
        }
        else if (work_lst.Count >= 5)
        {
            skill_id = set_info.info_skill[2];

            //액티브 스킬
            int skill_id_act = set_info.info_skill[3];
            // An id of 0 or less in slot 3 leaves the active skill disarmed while the passive
            // skill is still resolved.
            if (skill_id_act > 0)
            {
                info_skill skill_set_act = table_skill.singleton.find_data(skill_id_act);
                if (skill_set_act != null)
                {
                    storage_skill skill_storage = null;
                    // The active skill is held in a new storage_skill created with no weapon type,
                    // and _set_act_skill is given that storage.
                    skill_storage = new storage_skill();
                    skill_storage.set_info(skill_id_act, ZENVOVIA.e_weapon.NONE);
                    _set_act_skill.set_info(skill_storage);
                    _b_act_set_skill = true;
                }
            }
        }

        if (skill_id <= 0)
            return null;

        info_skill skill = table_skill.singleton.find_data(skill_id);
        if (skill == null)
            return null;

        // Only set on success; every early return leaves the earlier _set_base_skill in place.
        _set_base_skill = skill;

        return skill;
    }

    /// <summary>
    /// Reads the map left by the last build_set_info call and does not rescan the members. It
    /// returns the first set with at least three members, or null.
    /// </summary>
    public info_avatar_set get_set_info()
    {
        info_avatar_set set_info = null;

        List<obj_container> work_lst = null;

        //딕셔너리 키iter 한후에 3명 이상이면 셋 스킬 발동.
        foreach (int set_id in _mdic_set.Keys)
        {
            work_lst = _mdic_set[set_id];

            if (work_lst.Count >= 3)
            {
                set_info = table_avatar.singleton.find_avatar_set(set_id);
                break;
            }
        }

        if (set_info == null)
            return null;

        return set_info;
    }

    /// <summary>
    /// Applies the passive set skills cumulatively from the last built _mdic_set: 3 members get
    /// info_skill[0], 4 get [0] and [1], and 5 or more get [0], [1] and [2].
    /// </summary>
    public void apply_set_skill()
    {
        _lst_temp_set_skill.Clear();

        info_avatar_set set_info = null;

        List<obj_container> work_lst = null;

        //딕셔너리 키iter 한후에 3명 이상이면 셋 스킬 발동.
        foreach (int set_id in _mdic_set.Keys)
        {
            work_lst = _mdic_set[set_id];

            if (work_lst.Count >= 3)
            {
                set_info = table_avatar.singleton.find_avatar_set(set_id);
                break;
            }
        }

        if (set_info == null)
            return;

        if (set_info.info_skill.Length == 0)
            return;


        int skill_id = 0;

        if (work_lst.Count == 3)
        {
            skill_id = set_info.info_skill[0];
            _lst_temp_set_skill.Add(skill_id);
        }
        else if (work_lst.Count == 4)
        {
            skill_id = set_info.info_skill[0];
            _lst_temp_set_skill.Add(skill_id);

            skill_id = set_info.info_skill[1];
            _lst_temp_set_skill.Add(skill_id);
        }
        else if (work_lst.Count >= 5)
        {
            skill_id = set_info.info_skill[0];
            _lst_temp_set_skill.Add(skill_id);

            skill_id = set_info.info_skill[1];
            _lst_temp_set_skill.Add(skill_id);

            skill_id = set_info.info_skill[2];
            _lst_temp_set_skill.Add(skill_id);
        }

        if (_lst_temp_set_skill.Count <= 0)
            return;

        for (int kk = 0; kk < _lst_temp_set_skill.Count; kk++)
        {
            // If any id does not resolve to a skill, the method returns at once, and the ids after
            // it in the list are not applied.
            info_skill skill = table_skill.singleton.find_data(_lst_temp_set_skill[kk]);
            if (skill == null)
                return;

            // The level comes from the user's own skill record and is 1 when no record exists.
            int skill_lv = 1;
            FenteRio.st_skill skill_storage_live = FenteRio.web.singleton._user_info.get_st_skill((uint)skill.info_id);
            if (skill_storage_live != null)
            {
                skill_lv = (int)skill_storage_live._level;
            }

            // Every occupied slot receives each skill, whether it is in the set or not and whether
            // it is alive or not.
            foreach (obj_container con in _lst_avatar_container)
            {
                if (null == con)
                    continue;

                con.request_set_skill(ZENVOVIA.e_buff_push.PASSIVE, skill, skill_lv);
            }
        }

        return;
    }

    /// <summary>
    /// Pushes the quest buff onto every occupied slot with party target and act-begin timing; a
    /// null quest does nothing.
    /// </summary>
    public void apply_quest_buff(info_quest p_quest)
    {
        if (p_quest == null)
            return;

        foreach (obj_container con in _lst_avatar_container)
        {
            if (null == con)
                continue;

            con.request_quest_buff(ZENVOVIA.e_target.PARTY, ZENVOVIA.e_buff_push.ACT_BEGIN, p_quest);
        }
    }

    /// <summary>
    /// Advances the active set skill by the frame's delta time, so it has to be called once per
    /// frame for the skill to progress.
    /// </summary>
    public void process_set_active_skill()
    {
        if (_set_act_skill._info == null)
            return;

        _set_act_skill.process(Time.deltaTime);
    }

    /// <summary>
    /// Fires the armed active set skill from the leader of the self control's active team. It
    /// places the skill using the scene's set-skill anchors, finds its targets and buffs, starts
    /// any movement, and then applies the skill and resets its cost.
    /// </summary>
    public void apply_set_active_skill()
    {
        char_skill skill = _set_act_skill;

        if (skill._info == null)
            return;

        obj_control control = mgr_obj.singleton.get_self_control();
        obj_container leader_obj = control.get_leader_active_team();
        if (null == leader_obj)
            return;

        trigger_skill t_skill = skill.create_trigger_skill(leader_obj, null);
        if (null == t_skill)
            return;

        db_scene db = mgr_loader.singleton._db_scene;
        if (null == db)
            return;

        int scene_idx = db._act_scene_idx;

        Transform caster = null;
        Transform target = null;
        Transform center = null;
        // For a friendly leader, anchor 0 is the caster position and anchor 1 the target; for any
        // other friendship the two are swapped. Anchor 2 is always the center.
        if (leader_obj.get_friend_ship() == e_friendship._e_friend)
        {
            caster = db.get_pos_set_skill(scene_idx, 0);
            target = db.get_pos_set_skill(scene_idx, 1);
            center = db.get_pos_set_skill(scene_idx, 2);
        }
        else
        {
            caster = db.get_pos_set_skill(scene_idx, 1);
            target = db.get_pos_set_skill(scene_idx, 0);
            center = db.get_pos_set_skill(scene_idx, 2);
        }

        if (null == caster || null == target || null == center)
            return;

        Vector3 dir = target.position - caster.position;
        dir.Normalize();

        // Home and sky starts are placed at the caster anchor and center starts at the center
        // anchor. Any other start type keeps the skill where create_trigger_skill put it.
        if (skill.get_skill_start() == ZENVOVIA.e_skill_start.MAP_HOME)
        {
            calc_pos(t_skill.transform, caster, dir);
        }
        else if (skill.get_skill_start() == ZENVOVIA.e_skill_start.MAP_CENTER)
        {
            calc_pos(t_skill.transform, center, dir);
        }
        else if (skill.get_skill_start() == ZENVOVIA.e_skill_start.MAP_SKY)
        {
            calc_pos(t_skill.transform, caster, dir);
        }

        // Targets are resolved before calc_buff_all runs, after the skill is positioned and
        // turned.
        mgr_check_target.singleton.check_target(t_skill);

        t_skill.calc_buff_all();

        // Movement starts only for speeds above 0.001, along the caster-to-target direction.
        if (t_skill._f_speed > 0.001f)
        {
            dir = target.position - caster.position;
            dir.Normalize();
            t_skill.request_move_dt_in_dir(dir, t_skill._f_speed);
        }

        // Clears the target-check flag once the check_target call above has run.
        t_skill._b_check_target = false;

        skill.apply();
        // Resets the cost right after the skill is applied.
        skill.reset_skill_cost();
    }

    /// <summary>
    /// Turns the skill to face p_dir unless the direction has zero length. It then reads the
    /// skill's current position as a point local to the anchor and moves it to that point in world
    /// space: an offset of (0,1,0) lands one unit above the anchor along the anchor's up axis.
    /// </summary>
    private void calc_pos(Transform p_skill, Transform p_target, Vector3 p_dir)
    {
        Transform target_tf = p_target;

        Transform root = p_skill;

        if (false == Mathf.Approximately(p_dir.magnitude, 0f))
        {
            root.rotation = Quaternion.LookRotation(p_dir);
        }

        root.position = target_tf.TransformPoint(root.position);
    }

    //////////////////
    public util_server_data_team get_server_data()
    {
        return _server_data;
    }

    public static int get_number_of_team_slots()
    {
        return Constant.Logic._max_number_of_team_members;
    }

    /// <summary>
    /// Returns the live slot array and not a copy, so changes made by the caller affect the team.
    /// </summary>
    public obj_container[] get_team_membet()
    {
        return _lst_avatar_container;
    }

    /// <summary>
    /// Allocates an empty slot array of the maximum team size, takes the next guid and resets the
    /// category to normal; both constructors call it.
    /// </summary>
    private void initialize_avatar_team(int p_team_index)
    {
        _team_index = p_team_index;

        _lst_avatar_container = new obj_container[Constant.Logic._max_number_of_team_members];

        for (int i = 0; i < Constant.Logic._max_number_of_team_members; ++i)
        {
            _lst_avatar_container[i] = null;
        }

        _guid = _current_guid++;

        _category = e_team_category.normal;
    }

    private void set_avatar_team_active()
    {
        _active_team = true;
    }

    private void set_avatar_team_deactive()
    {
        _active_team = false;
    }

    /// <summary>
    /// NameToLayer gives -1 when the layer name does not exist, and that value is passed on to
    /// every occupied slot as it is.
    /// </summary>
    public void set_team_lay_skin()
    {
        int LAY_TEAM = LayerMask.NameToLayer("layer_skin");

        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.set_change_avatar_layer(LAY_TEAM);
            }
        }
    }

    public int get_team_index()
    {
        return _team_index;
    }

    // 팀 데이터   
    public FenteRio.st_party get_st_party()
    {
        return FenteRio.web.singleton._user_info.get_st_party((uint)_team_index);
    }

    /// <summary>
    /// Turns off the previous active team, if there is one, before turning this one on.
    /// </summary>
    public void change_active_team(obj_avatar_team p_prev_active_team)
    {
        if (p_prev_active_team != null)
            p_prev_active_team.set_avatar_team_deactive();
        set_avatar_team_active();
    }

    /// <summary>
    /// Goes slot by slot through unregister_team_slot, so per-team records, the leader flag and the
    /// member count are all updated.
    /// </summary>
    public void clear_avatar_team()
    {
        for (int i = 0; i < Constant.Logic._max_number_of_team_members; ++i)
        {
            unregister_team_slot(i);
        }
    }

    private void clear_info_avatar_set()
    {
        _avatar_set_checked = false;
        _info_avatar_set = null;
    }

    /// <summary>
    /// Computes the team's avatar set once and caches the result, null included, until the member
    /// count changes. The set id comes from the first occupied slot, and the set counts only if
    /// every non-zero avatar id in the set's slot table is on the team. For example, a set listing
    /// avatars 11, 12 and 13 needs all three present.
    /// </summary>
    public info_avatar_set get_info_avatar_set()
    {
        if (_avatar_set_checked == false)
        {
            // Marked as checked before any test, so an empty or incomplete team caches null as
            // well.
            _avatar_set_checked = true;

            if (is_empty_team() == true)
            {
                return null;
            }

            int avatar_id = 0;
            int set_id = 0;

            for (int i = 0; i < _lst_avatar_container.Length; ++i)
            {
                obj_container con = _lst_avatar_container[i];
                if (null != con)
                {
                    set_id = con.get_set_id();
                    avatar_id = con.get_avatar_table_id();
                    break;
                }
            }

            info_avatar_set set = null;

            // A set id of 0 means no set and is not reported. A non-zero id that the table does
            // not have is logged as a design error.
            if (set_id != 0)
            {
                set = table_avatar.singleton.find_avatar_set(set_id);

                if (set == null)
                {
                    log_reporter.ReportError(string.Format("{0} avatar id:{1}, set id:{2}.", temp_string_table.design_error._no_set_id, avatar_id, set_id));
                    return null;
                }
            }

            if (set == null)
            {
                return null;
            }

            for (int i = 0; i < Constant.Logic._max_number_of_avatar_set_slot; ++i)
            {
                int avatar_table_id = set.get_avatar_id_by_index(i);
                if (avatar_table_id == 0)
                {
                    continue;
                }
                else
                {
                    if (has_avatar_by_table_index(avatar_table_id) == false)
                    {
                        return null;
                    }
                }
            }

            _info_avatar_set = set;
        }

        return _info_avatar_set;
    }

    public bool has_avatar_by_table_index(int p_avatar_table_index)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null == con)
            {
                continue;
            }

            if (p_avatar_table_index == con.get_avatar_table_id())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null for an empty team or when no leader index is set; otherwise it returns whatever
    /// occupies the leader slot.
    /// </summary>
    public obj_container get_team_leader_avatar()
    {
        if (is_empty_team() == true)
        {
            return null;
        }

        if (_leader_index == -1)
        {
            return null;
        }

        return get_avatar_container_from_team_slot(_leader_index);
    }

    public int get_team_leader_index()
    {
        return _leader_index;
    }

    /// <summary>
    /// Matches db ids with an ordinal String.Compare and makes the first matching slot the leader;
    /// an id that no member has is logged and changes nothing.
    /// </summary>
    public void set_team_leader_by_db_id(string p_db_id)
    {
        int i_team_slot_index = -1;
        for (int i = 0; i < Constant.Logic._max_number_of_team_members; ++i)
        {
            obj_container con = get_avatar_container_from_team_slot(i);
            if (null == con)
                continue;

            if (System.String.Compare(con.get_avatar_db_id(), p_db_id) == 0)
            {
                i_team_slot_index = i;
                break;
            }
        }

        if (i_team_slot_index < 0)
        {
            log_reporter.ReportError("failed to set leader.");
            return;
        }

        set_team_leader_by_team_slot_index(i_team_slot_index);
    }

    /// <summary>
    /// Takes the leader flag off the current leader before checking the new slot. _leader_index
    /// changes only once the new slot is confirmed to hold a container.
    /// </summary>
    public void set_team_leader_by_team_slot_index(int p_index)
    {
        obj_container leader = get_team_leader_avatar();
        if (null != leader)
        {
            leader.set_leader(false);
        }

        obj_container con = get_avatar_container_from_team_slot(p_index);
        if (null == con)
        {
            log_reporter.ReportError("set_team_leader_by_team_slot_index failed. get avatar from team slot failed.");
            return;
        }
        con.set_leader(true);

        _leader_index = p_index;
    }

    /// <summary>
    /// Any change in membership clears the cached avatar set, so get_info_avatar_set computes it
    /// again.
    /// </summary>
    private void increase_number_of_members()
    {
        ++_number_of_members;
        clear_info_avatar_set();
    }

    private void decrease_number_of_members()
    {
        --_number_of_members;
        clear_info_avatar_set();
    }

    public void unregister_team_slot(int p_team_slot_index)
    {
        obj_container obj_container = get_avatar_container_from_team_slot(p_team_slot_index);

        if (null == obj_container)
        {
            return;
        }

        unregister_avatar_container(obj_container);
    }

    /// <summary>
    /// Works only on a non-empty team. The leader flag and leader index are cleared before the slot
    /// lookup, so they are cleared even when the container turns out to have no slot in this team.
    /// </summary>
    public void unregister_avatar_container(obj_container p_obj_container)
    {
        if (is_empty_team() == true)
        {
            return;
        }

        if (p_obj_container.is_party_leader() == true)
        {
            p_obj_container.set_leader(false);
            _leader_index = -1;
        }

        // Uses the slot the container recorded for this team, not a search of the array.
        int i_tmp = p_obj_container.find_team_slot_id(get_team_index());

        if (i_tmp < 0)
        {
            return;
        }

        _lst_avatar_container[i_tmp] = null;
        p_obj_container.delete_team_info(get_team_index());
        decrease_number_of_members();
    }

    /// <summary>
    /// Each list position is used as the slot index, so a list longer than the maximum team size
    /// makes register_avatar_container log the extra positions as out of range.
    /// </summary>
    public void register_avatar_container_from_list(List<obj_container> p_avatar_list)
    {
        for (int i = 0; i < p_avatar_list.Count; ++i)
        {
            register_avatar_container(p_avatar_list[i], i);
        }
    }

    /// <summary>
    /// Each position in the list is also the slot index. Null, empty and unknown db ids are skipped
    /// and leave their slot as it was.
    /// </summary>
    public void register_avatar_container_from_db_id_list(List<string> p_db_id_list)
    {
        for (int i = 0; i < p_db_id_list.Count; ++i)
        {
            if (p_db_id_list[i] == null ||
                string.Empty == p_db_id_list[i])
            {
                continue;
            }
            obj_container obj_container = mgr_obj.singleton.find_obj_container_with_db_id(p_db_id_list[i]);

            if (null == obj_container)
            {
                continue;
            }

            register_avatar_container(obj_container, i);
        }
    }

    // 팀 데이터   
    public void register_avatar_container_from_st_party(FenteRio.st_party p_st_party)
    {
        if (p_st_party == null)
            return;

        register_avatar_container_from_db_id_list(p_st_party._array);
        set_team_leader_by_team_slot_index(p_st_party._leader_idx);
    }

    /// <summary>
    /// Puts a container into a slot. If the slot is taken by a container that is already on this
    /// team, the two swap slots and the count does not change. If it is taken by an outsider, the
    /// outsider is removed and the count drops before the newcomer is added and counted.
    /// </summary>
    public void register_avatar_container(obj_container p_obj_container, int p_slot_index)
    {
        if (0 > p_slot_index || p_slot_index >= Constant.Logic._max_number_of_team_members)
        {
            log_reporter.ReportError("out of range");
            return;
        }

        obj_container con = get_avatar_container_from_team_slot(p_slot_index);

        if (null != con)
        {
            // This tests the incoming container's membership, not the occupant's.
            if (p_obj_container.is_belong_to_this_team(get_team_index()) == true)
            {
                swap_obj_container_in_this_team(con, p_obj_container);
                return;
            }
            else
            {
                _lst_avatar_container[p_slot_index] = null;
                con.delete_team_info(get_team_index());
                decrease_number_of_members();
            }
        }

        _lst_avatar_container[p_slot_index] = p_obj_container;
        p_obj_container.add_team_info(get_team_index(), p_slot_index);
        increase_number_of_members();
    }

    /// <summary>
    /// Fills the lowest free slot and records the slot on the container; p_team_slot_index is only
    /// meaningful when true is returned. Unlike register_avatar_container, it does not call
    /// increase_number_of_members.
    /// </summary>
    public bool register_avatar_container_to_empty_slot(obj_container p_obj_container, out int p_team_slot_index)
    {
        p_team_slot_index = 0;

        bool bTmp = get_smallest_empty_slot_index(out p_team_slot_index);

        if (bTmp == true)
        {
            _lst_avatar_container[p_team_slot_index] = p_obj_container;
            p_obj_container.add_team_info(get_team_index(), p_team_slot_index);
        }
        return bTmp;
    }

    /// <summary>
    /// Gives the lowest occupied slot; when the method returns false the out value is 0 and carries
    /// no meaning.
    /// </summary>
    public bool get_smallest_unempty_slot_index(out int p_team_slot_index)
    {
        p_team_slot_index = 0;

        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                p_team_slot_index = i;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Gives the lowest free slot; when the method returns false the out value is 0 and carries no
    /// meaning.
    /// </summary>
    public bool get_smallest_empty_slot_index(out int p_team_slot_index)
    {
        p_team_slot_index = 0;

        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null == con)
            {
                p_team_slot_index = i;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 내부에서만 사용
    /// </summary>
    private void swap_obj_container_in_this_team(obj_container p_obj_container_1, obj_container p_obj_container_2)
    {
        // Both containers need a recorded slot in this team, because these values are used
        // directly as array indexes.
        int tmp_1 = p_obj_container_1.get_team_slot_id(get_team_index());
        int tmp_2 = p_obj_container_2.get_team_slot_id(get_team_index());

        _lst_avatar_container[tmp_1] = p_obj_container_2;
        _lst_avatar_container[tmp_2] = p_obj_container_1;

        // The per-team slot records are exchanged through the first container's
        // swap_team_info__server_data, given the team index and the other container.
        p_obj_container_1.swap_team_info__server_data(get_team_index(), p_obj_container_2);
    }

    public int get_number_of_team_members()
    {
        return _number_of_members;
    }

    /// <summary>
    /// Indexes the array without a range check, so an index outside 0 to the maximum team size
    /// minus one throws.
    /// </summary>
    public obj_container get_avatar_container_from_team_slot(int p_slot_index)
    {
        return _lst_avatar_container[p_slot_index];
    }

    public bool is_empty_team()
    {
        return (_number_of_members < 1);
    }

    /// <summary>
    /// A member that is alive or resurgent makes this false. A team whose slots are all empty
    /// returns true.
    /// </summary>
    public bool is_dead_all()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (con.is_dead() == false ||
                    con.is_resurgent() == true)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Counts occupied slots that are not dead; a resurgent member is counted only if is_dead
    /// reports false.
    /// </summary>
    public int get_alive_team_members()
    {
        int alive_cnt = 0;

        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];
            if(null != con && false == con.is_dead())
            {
                ++alive_cnt;
            }
        }

        return alive_cnt;
    }

    public void reset_info_all()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.reset_info();
            }
        }
    }

    public void reset_info_all(bool p_vis)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.reset_info(p_vis);
            }
        }
    }

    public void reset_dead_all()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.set_dead(false);
            }
        }
    }

    /// <summary>
    /// Appends to the caller's list without clearing it, and only adds members that are alive and
    /// active; it returns whether any was added.
    /// </summary>
    public bool get_team_members_no_dead(ref List<obj_container> p_lst)
    {
        bool b_find = false;
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (con.is_dead() == false && con.is_active() == true)
                {
                    p_lst.Add(con);
                    b_find = true;
                }
            }
        }

        return b_find;
    }

    public int get_count_no_dead()
    {
        int ret = 0;
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (con.is_dead() == true)
                    continue;

                ret++;
            }
        }

        return ret;
    }

    /// <summary>
    /// Does not add containers that are already in the list, but still returns true for them, so
    /// the result means that dead members exist.
    /// </summary>
    public bool get_team_members_of_dead(ref List<obj_container> p_lst)
    {
        bool b_find = false;
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (true == con.is_dead())
                {
                    if (false == p_lst.Contains(con))
                        p_lst.Add(con);
                    b_find = true;
                }
            }
        }

        return b_find;
    }

    /// <summary>
    /// Appends every occupied slot in slot order, without clearing p_lst or checking for
    /// duplicates.
    /// </summary>
    public bool get_team_members_all(ref List<obj_container> p_lst)
    {
        bool b_find = false;
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                p_lst.Add(con);
                b_find = true;
            }
        }

        return b_find;
    }

    public bool get_team_members_db_id_list(ref List<string> p_list)
    {
        bool b_find = false;
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                p_list.Add(con.get_avatar_db_id());
                b_find = true;
            }
        }

        return b_find;
    }

    public void set_rim_alpha(float p_val)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.set_rim_alpha(p_val);
            }
        }
    }

    public void set_rim_color(Color p_val)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.set_rim_color(p_val);
            }
        }
    }

    public void return_rim_color()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                con.return_rim_color();
            }
        }
    }

    /// <summary>
    /// Returns the living member in the lowest slot, which may not be the leader; null when every
    /// member is dead or every slot is empty.
    /// </summary>
    public obj_container get_first_member()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (con == null)
                continue;

            if (con.is_dead())
                continue;

            return con;
        }

        return null;
    }

    /// <summary>
    /// Compares by reference, and passing null matches any empty slot.
    /// </summary>
    public bool is_exist_member(obj_container p_con)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (p_con == con)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the slot and increases the count without recording team info on the container or
    /// checking whether the slot was already taken.
    /// </summary>
    public void add_container(int p_slot_index, obj_container p_obj_container)
    {
        if (0 > p_slot_index || p_slot_index >= Constant.Logic._max_number_of_team_members)
        {
            log_reporter.ReportError("out of range");
            return;
        }

        _lst_avatar_container[p_slot_index] = p_obj_container;

        increase_number_of_members();
    }

    /// <summary>
    /// 디버깅용
    /// </summary>
    public void reset_container(int p_slot_index, obj_container p_con)
    {
        if (0 > p_slot_index || p_slot_index >= Constant.Logic._max_number_of_team_members)
        {
            log_reporter.ReportError("out of range");
            return;
        }

        _lst_avatar_container[p_slot_index] = p_con;
        _number_of_members--;
    }

    /// <summary>
    /// Empty slots are ignored, so a team with no members counts as fully loaded.
    /// </summary>
    public bool is_load_all()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (con == null)
                continue;

            if (!con.is_loaded())
                return false;
        }

        return true;
    }

    /// <summary>
    /// Only living members have their game object and pd skill info toggled: activating ends the pd
    /// skill info and deactivating begins it. Every occupied slot, dead or alive, is moved to its
    /// scene position in group 0.
    /// </summary>
    public void set_active(bool p_val)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (con == null)
                continue;

            if (con.is_dead() == false)
            {
                if (p_val == true)
                {
                    con.end_pd_skill_info();
                }
                else
                {
                    con.begin_pd_skill_info();
                }


                con.gameObject.SetActive(p_val);

            }

            db_scene db = mgr_loader.singleton._db_scene;
            if (db != null)
            {
                Transform tf = db.get_team_pos(0, i);
                if (tf != null)
                {
                    con.set_tf(tf);
                }
            }
        }
    }

    /// <summary>
    /// Changes only members whose active state differs from p_val and who are not also in p_comp,
    /// so containers shared with the other team keep their state.
    /// </summary>
    public void check_change_active(bool p_val, obj_avatar_team p_comp)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (con == null)
                continue;

            if (con.gameObject.activeSelf != p_val)
            {
                if (p_comp.is_exist_member(con))
                    continue;

                con.set_active(p_val);
            }
        }
    }

    /// <summary>
    /// Snaps each occupied slot to the matching position in group p_group. Slots with no scene
    /// transform are left where they are.
    /// </summary>
    public void reset_pos_all(int p_group)
    {
        if (null != mgr_loader.singleton)
        {
            db_scene db = mgr_loader.singleton._db_scene;

            if (null != db)
            {
                for (int i = 0; i < get_number_of_team_slots(); ++i)
                {
                    Transform tf = db.get_team_pos(p_group, i);

                    if (tf == null)
                        continue;

                    obj_container con = _lst_avatar_container[i];
                    if (con == null)
                        continue;

                    con.set_tf(tf);
                }
            }
        }
    }

    /// <summary>
    /// Slots that are empty or hold a dead member qualify. The first entry after Shuffle reorders
    /// the candidates is returned, or -1 when every slot holds a living member.
    /// </summary>
    public int get_enable_fellowship_slot()
    {
        _lst_temp.Clear();

        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null == con || con.is_dead())
            {
                _lst_temp.Add(i);
            }
        }

        if (_lst_temp.Count == 0)
            return -1;

        _lst_temp.Shuffle();

        return _lst_temp[0];
    }

    public int get_respawn_group()
    {
        return _team_pos_group;
    }

    /// <summary>
    /// Calls apply_dead with p_caster only on occupied slots that are not already dead.
    /// </summary>
    public void apply_dead_all(obj_container p_caster)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                if (true == con.is_dead())
                    continue;

                con.apply_dead(p_caster);
            }
        }
    }

    /// <summary>
    /// 십자군/침공 st 패킷 적용 처리.
    /// </summary>
    public void apply_st_crusader_updates()
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                util_avatar_stat.avatar_stat_data ass_value_after;
                ass_value_after = new util_avatar_stat.avatar_stat_data();

                util_avatar_stat.get_result_stat_from_obj_container_with_equip_weapon(con, ref ass_value_after);
                
                if (FenteRio.web.singleton._user_info._st_crusader._st_avatar_status_dic.ContainsKey(con.get_avatar_db_id()))
                {
                    util_avatar_stat.apply_avatar_status(con, FenteRio.web.singleton._user_info._st_crusader._st_avatar_status_dic);
                }
            }
        }
    }

    /// <summary>
    /// Works like apply_st_crusader_updates but uses the dictionary the caller passes in. The whole
    /// dictionary goes to util_avatar_stat for each member that has an entry.
    /// </summary>
    public void apply_avatar_status(Dictionary<string, FenteRio.st_avatar_status> p_st_avatar_status_dic)
    {
        for (int i = 0; i < _lst_avatar_container.Length; ++i)
        {
            obj_container con = _lst_avatar_container[i];

            if (null != con)
            {
                util_avatar_stat.avatar_stat_data ass_value_after;
                ass_value_after = new util_avatar_stat.avatar_stat_data();

                util_avatar_stat.get_result_stat_from_obj_container_with_equip_weapon(con, ref ass_value_after);

                if (p_st_avatar_status_dic.ContainsKey(con.get_avatar_db_id()))
                {
                    util_avatar_stat.apply_avatar_status(con, p_st_avatar_status_dic);
                }
            }
        }
    }
}
