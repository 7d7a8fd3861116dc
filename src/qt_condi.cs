/*
 * Describes one quest condition and its serializable helper data. qt_condi mixes inspector
 * configuration with runtime progress (_count, _t_cur, _complete, _lst_comp_con), which clear_info
 * resets. Callbacks from region triggers, movement arrivals, cameras, UI and network replies mark
 * the condition complete, some also pushing the active quest to qt_end. check_info_data tests
 * quest completion or the main lobby refresh flag against the owning condition's _boolean.
 * move_path_data works out how many arrivals a move path needs. The continue flow checks coins,
 * then either prompts for a purchase or sends a continue request, and continue_play restores
 * friendly and team characters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animation change entry; is_enable treats it as usable only when an animation type other than
/// _e_invalid is set.
/// </summary>
[Serializable]
public class change_ani_data
{
    public int _index;
    public e_anim _type_ani = e_anim._e_invalid;
    public WrapMode _mode;
    public e_friendship _type = e_friendship._e_friend;
    public float _speed = 1.0f;

    public bool is_enable()
    {
        if (_type_ani == e_anim._e_invalid)
            return false;

        return true;
    }
}

[Serializable]
public class check_info_data
{
    public e_sub_check_info _type;
    public int _value;

    public bool _b_qt_explain;

    public e_qt_interface _pos_panel = e_qt_interface._e_invalid;

    List<obj_container> _lst_ava = new List<obj_container>();

    /// <summary>
    /// Tests one sub-check against the owning condition: _e_clear_quest compares a quest's
    /// completion with p_condi._boolean, _e_main_lobby inspects the main panel, and any other type
    /// returns false.
    /// </summary>
    public bool is_check(qt_condi p_condi)
    {
        ui_panel_base l_panel = null;

        if (_type == e_sub_check_info._e_clear_quest)
        {
           info_quest_form l_qf = p_condi._quest_form;
            if (null != l_qf)
            {
                // A positive value from the quest form overrides _value and is written back into
                // it. For example, with _value 10 and a form value of 25, this check and every
                // later one use 25, even if the form later returns 0.
                int l_qf_val = l_qf.get_value(p_condi._form);
                if (l_qf_val > 0)
                    _value = l_qf_val;
            }
            // With _b_qt_explain set, completion comes from the quest manager's tutorial instance
            // check; otherwise it comes from the server user info's completed index list.
            if (_b_qt_explain)
            {
                bool l_complete = mgr_quest.singleton.is_complete_inst_tuto(_value);

                // _boolean chooses the wanted outcome: true passes when the quest is complete,
                // false passes when it is not.
                if (p_condi._boolean == l_complete)
                    return true;
            }
            else
            {
                FenteRio.quest_info l_info = FenteRio.web.singleton._user_info.get_quest_info();
                // _value is cast to uint to match the completed index list's element type.
                bool l_complete = l_info._completed_idx_list.Contains((uint)_value);

                if (p_condi._boolean == l_complete)
                    return true;
            }
            return false;
        }
        else
      if (_type == e_sub_check_info._e_main_lobby)
        {
            // l_b becomes true only when the main panel exists and its _b_refresh flag is set.
            bool l_b = false;
            l_panel = mgr_gui.singleton.get_ui_pl(ui_panel_main.type_name());
            if (null != l_panel)
            {
                ui_panel_main l_main = (ui_panel_main)l_panel;
                if (null != l_main)
                {
                    if (l_main._b_refresh)
                        l_b = true;
                }
            }

            // With _delete above zero the refresh state must equal _boolean (false passes when no
            // refresh is pending); otherwise only a pending refresh passes and _boolean is
            // ignored.
            if (p_condi._delete > 0)
            {
                if (l_b == p_condi._boolean)
                    return true;
            }
            else
            {
                if (l_b == true)
                    return true;
            }
        }
        return false;
    }


}


[Serializable]
public class move_path_data
{
    /// <summary>
    /// Fallback arrival count, set only through set_limit; for friend-type data it is usually
    /// replaced by live counts.
    /// </summary>
    int _limit;
    public e_friendship _type = e_friendship._e_friend;
    /// <summary>
    /// -1 marks no transform group, which makes is_enable return false.
    /// </summary>
    public int _tf_group = -1;
    int _team = -1;

    List<obj_container> _lst_temp = new List<obj_container>();

    //-----------------------------------------------------------

    public void set_limit(int p_val)
    {
        _limit = p_val;
    }

    //---------------------------------------------------------------
    public int get_limit_count()
    {
        // Friend-type data counts living active team members plus living friendly characters from
        // the quest manager. For example, with 3 team members alive and 2 friendly characters, the
        // result is 5. Without a player or team, _limit stands in for the team part, so _limit 4
        // gives 6. Other types return _limit unchanged.
        int l_count = _limit;
        if(_type == e_friendship._e_friend)
        {
            // The scratch list is filled by reference, so it is cleared first to drop the previous
            // call's entries.
            _lst_temp.Clear();
            if(mgr_obj.singleton != null)
            {
                obj_control l_player = mgr_obj.singleton.get_self_control();
                if (null != l_player && null != l_player.get_active_avatar_team())
                    l_count = l_player.get_active_avatar_team().get_alive_team_members();
            }

            mgr_quest.singleton.get_char_no_dead_by_friendship(e_friendship._e_friend, ref _lst_temp);
            l_count += _lst_temp.Count;
        }
        return l_count;
    }
    //---------------------------------------------------------

    public bool is_enable()
    {
        if (_tf_group < 0 || _type == e_friendship._e_invalid)
            return false;

        return true;
    }
}
/// <summary>
/// Scene component holding one quest condition's settings plus its runtime progress; most callbacks
/// end by setting _complete.
/// </summary>
public class qt_condi : MonoBehaviour
{
    public int _index;
    public bool _external_input;
    public e_qt_condi _type;
    public e_sub_hunt _type_hunt = e_sub_hunt._e_kill_target;
    public e_quest_form_type _form;
    public e_sub_dead _type_dead;
    public e_sub_create _type_create;
    public e_sub_trigger _type_trigger;
    public e_sub_layer _type_layer;
    public e_sub_send_net_cmd _type_net_cmd;
    public e_sub_kill _type_kill;
    public e_sub_del _type_delete = e_sub_del._e_all;
    public bool _respawn;
    public bool _boolean;
    /// <summary>
    /// Negative means completion through query_enter does not change the quest state.
    /// </summary>
    public int _transition = -1;
    public int _delete;
    public int _code;
    public int _count;
    public int _team;
    public int _tf_group;
    public int _limit_count;
    public int _total_count;
    public int _keep_count;
    public int _res_idx = -1;
    public bool _rnd;
    public e_qt_interface _e_qt_interface = e_qt_interface._e_invalid;
    public e_qt_act_tutorial _e_qt_tut_action = e_qt_act_tutorial._e_invalid;
    /// <summary>
    /// Runtime timer value, reset to zero by clear_info.
    /// </summary>
    public float _t_cur;
    public float _time;
    public float _interval_time;
    public int _block;
    public string _callmethod = string.Empty;
    public bool _start;
    public int _reward;
    public int _battle_area;
    public int _camera;
    public List<obj_container> _lst_comp_con = new List<obj_container>();  // 컨텐츠 공통 컨테이너
    public List<int> _lst_tf_index = new List<int>();
    public e_ui_anchor _ui_anchor;
    public List<int> _lst_res = new List<int>();
    public List<bool> _lst_boolean = new List<bool>();
    public List<obj_container> _lst_conti = new List<obj_container>();
    public StateID _state;
    public bool _complete;
    public e_qt_tutorial _e_qt_tut;
    public e_friendship _e_friendship;
    public GameObject _evt_reciver;
    public qt_condi[] _child_condi;
    /// <summary>
    /// Caches a successful is_loaded_all result until clear_info resets it.
    /// </summary>
    public bool _is_loaded_all;
    public float _alpha;
    public bool _b_start_ani;
    public Color _color = Color.white;
    public int _start_ani_idx;
    public bool _force = true;
    public e_anim _type_start_ani = e_anim._e_stand;
    public List<change_ani_data> _lst_ani_dat = new List<change_ani_data>();
    public List<move_path_data> _lst_move_dat = new List<move_path_data>();
    public List<check_info_data> _lst_check = new List<check_info_data>();
    public bool _b_targeting;
    public obj_container _obj_con;
    public info_quest_form _quest_form;
    public bool _build_active_team;
    public int _hold_hp;
    public int _limit_level;
    public int _stage_level;
    public qt_transition _qt_tran;
    public bool _b_force_complete;
    public bool _chk_continue;
    public bool _cpl_continue;
    public bool _init_continue;
    public bool _chk_hidd_evt_notice;
    public int _grade_hidd_evt_notice;
    public bool _b_check_tuto_ui;
    public bool _turn_off_another_explain;
    /// <summary>
    /// Scratch list reused by qt_query_arrive for friendship counts.
    /// </summary>
    List<obj_container> _lst_temp = new List<obj_container>();

    //--------------------------------------------------

    public void set_info()
    {
    }
    //---------------------------------------------------

    public void clear_info()
    {
        // Resets only runtime progress; configuration fields and the _lst_res, _lst_boolean and
        // _lst_conti lists keep their contents.
        _count = 0;
        _t_cur = 0.0f;
        _lst_comp_con.Clear();
        _start = false;
        _complete = false;
        _is_loaded_all = false;
        _lst_temp.Clear();
    }

    //---------------------------------------------------

    public void query_enter(qt_trigger p_tri, obj_container p_con)
    {
        // A condition completes only once. _e_region accepts any entry, _e_avatar needs a positive
        // _code equal to the entering avatar's ID, and _e_friends needs a matching friendship.
        if (_complete == true)
            return;

        bool l_cpl = false;
        if (_type_trigger == e_sub_trigger._e_region)
            l_cpl = true;
        else
            if (_type_trigger == e_sub_trigger._e_avatar)
        {
            if (_code > 0 && p_con._char._id_avatar == _code)
                l_cpl = true;
        }
        else
            if (_type_trigger == e_sub_trigger._e_friends && _e_friendship == p_con.get_friend_ship())
            l_cpl = true;

        if (false == l_cpl)
            return;

        // _complete is set before the transition check, so a negative _transition still completes
        // the condition, just without moving the quest.
        _complete = true;
        if (_transition < 0)
            return;

        obj_quest l_o = mgr_quest.singleton.get_active();
        // The quest changes to qt_end only if set_transition accepts the index.
        if (null != l_o && l_o.set_transition(_transition))
            l_o.change_state(StateID.qt_end);
    }
    //---------------------------------------------------

    public void query_sel_dir(qt_trigger_dir p_tri)
    {
        Debug.Log("qt_condi query_sel_dir");
        if (_complete == true)
            return;

        // Marked complete even when the trigger's value is negative; the transition index comes
        // from the trigger, not from _transition.
        _complete = true;
        if (p_tri._set_value < 0)
            return;

        obj_quest l_o = mgr_quest.singleton.get_active();
        if (null != l_o && l_o.set_transition(p_tri._set_value))
            l_o.change_state(StateID.qt_end);
    }

    //---------------------------------------------------

    public void query_scene(scene_info _info)
    {
        // Completion happens even when no loader exists to take the scene query.
        if (null != mgr_loader.singleton)
            mgr_loader.singleton.query_def_scene(_info);
        _complete = true;
    }
    //--------------------------------------------------

    public int get_res_lst(int p_idx)
    {
        // Out-of-range indexes above the list end give 0; p_idx must not be negative, since only
        // the upper bound is checked.
        if (_lst_res.Count == 0 || _lst_res.Count <= p_idx)
            return 0;

        return _lst_res[p_idx];
    }
    //--------------------------------------------------

    public void set_res_lst(int p_idx, int p_id)
    {
        // Non-positive IDs and indexes past the end are ignored; the list never grows here.
        if (p_id <= 0)
            return;

        if (_lst_res.Count == 0 || _lst_res.Count <= p_idx)
            return;

        _lst_res[p_idx] = p_id;
    }
    //--------------------------------------------------

    public bool get_lst_boolean(int p_idx)
    {
        // Same bounds rule as get_res_lst, with false as the fallback value.
        if (_lst_boolean.Count == 0 || _lst_boolean.Count <= p_idx)
            return false;

        return _lst_boolean[p_idx];
    }
    //--------------------------------------------------

    public void add_container(obj_container p_val)
    {
        // Keeps each container once, so a repeated report does not add a second entry.
        if (_lst_comp_con.Contains(p_val))
            return;
        _lst_comp_con.Add(p_val);
    }
    //--------------------------------------------------

    public bool is_loaded_all()
    {
        // An empty container list counts as loaded. Once every container is loaded, the result is
        // cached and not checked again, even if containers are added later.
        if (_is_loaded_all)
            return true;

        foreach (obj_container l_con in _lst_comp_con)
        {
            if (false == l_con.is_loaded())
                return false;
        }
        _is_loaded_all = true;
        return true;
    }
    //------------------------------------------------

    public void qt_query_arrive(obj_container p_con, e_event_move p_evt, Vector3 p_v_target)
    {
        // Every arrival raises _count; the target it is compared with depends on _type and is
        // recomputed on each call, so deaths lower it.
        if (_complete)
        {
            return;
        }

        _count++;
        if (_type == e_qt_condi._e_npc_move)
        {
            _lst_temp.Clear();
            mgr_quest.singleton.get_char_no_dead_by_friendship(_e_friendship, ref _lst_temp);
            // NPC moves complete when arrivals reach the living characters of _e_friendship; with
            // 3 alive, the third arrival completes.
            if (_lst_temp.Count <= _count)
                _complete = true;
        }
        else if(_type == e_qt_condi._e_player_move_path)
        {
            // The player path completes once arrivals reach the alive team members, or at once if
            // no player or team is found; with no object manager it never completes here.
            if (mgr_obj.singleton != null)
            {
                obj_control l_player = mgr_obj.singleton.get_self_control();
                if (null != l_player && null != l_player.get_active_avatar_team())
                {
                    int l_alive_cost = l_player.get_active_avatar_team().get_alive_team_members();
                    if (l_alive_cost <= _count)
                        _complete = true;
                }
                else
                    _complete = true;
            }
        }
        else
            if (_type == e_qt_condi._e_move_path)
        {
            // Sums the needed counts of all path entries. For example, entries needing 3 and 2
            // complete on the fifth arrival.
            int l_sum = 0;
            foreach(move_path_data l_data in _lst_move_dat)
            {
                l_sum += l_data.get_limit_count();
            }

            if (l_sum <= _count)
                _complete = true;
        }

        // Counting and completion happen before this, so a null container still advances progress.
        if (null == p_con)
            return;

        // Turns the arriving container to face the same way as its target transform.
        if (null != p_con._tf_target)
            p_con.request_rotate(p_con._tf_target.forward);

        // Targeting conditions hand each arriving container back to AI targeting at once.
        // Otherwise layers are restored for the whole active team only on the arrival that
        // completes the condition.
        if (_b_targeting)
        {
            p_con.return_layer();
            if (!p_con._b_first_apply_skill)
                p_con._b_first_apply_skill = true;
            p_con.change_state_ai(StateID.ai_targeting);
        }
        else
        {   
            if (_complete)
            {
                obj_control l_con = mgr_obj.singleton.get_self_control();
                if (null != l_con)
                    l_con.request_return_layer_active_team();
            }
        }
    }
    //--------------------------------------------------

    public void send_evt_message()
    {
        // The receiver object is passed as the message argument; DontRequireReceiver keeps a
        // missing method from raising an error.
        if (null != _evt_reciver && !string.IsNullOrEmpty(_callmethod))
            _evt_reciver.SendMessage(_callmethod, _evt_reciver, SendMessageOptions.DontRequireReceiver);
    }

    //------------------------------------------------------

    public void callback_arrive()
    {
        // The orbit camera's callback is re-fired only when the scene has camera info for the
        // current switch index and the orbit camera has _b_block_init set; the condition completes
        // regardless.
        dh_camera l_cam = mgr_loader.singleton._dh_cam;
        if (null != l_cam)
        {
            db_scene l_scene = mgr_loader.singleton._db_scene;
            if (null != l_scene)
            {
                int le_type = mgr_loader.singleton._dh_cam.get_idx_switch_cam();
                pd_look_game_point l_PD = l_scene.get_camera_info(le_type);
                if (null != l_PD && null != l_cam._orbit_cam && l_cam._orbit_cam._b_block_init)
                {
                    l_cam._orbit_cam.callback_pd_cam();
                }
            }
        }
        _complete = true;
    }

    public void cb_pd_arrive()
    {
        dh_camera l_cam = mgr_loader.singleton._dh_cam;
        if (null != l_cam && null != l_cam._orbit_cam)
        {
            // Clears the orbit camera's shake flag on arrival.
            l_cam._orbit_cam._b_processing_shake = false;
        }
        _complete = true;
    }
    //--------------------------------------------------

    public void callback_pd_cam()
    {
        // Runs once. It clears the skill production camera, and if _obj_con had its dm camera on,
        // turns that off and switches back to the scene's camera point over 1.0 before dropping
        // _obj_con.
        if (_complete)
            return;

        dh_camera l_cam = mgr_loader.singleton._dh_cam;
        if (null != l_cam && null != l_cam._prod_skill_cam)
            l_cam._prod_skill_cam.clear();

        if (_obj_con != null && _obj_con._b_dm_camera)
        {
            _obj_con.set_dm_camera(false);
            if (null != mgr_loader.singleton)
            {
                db_scene l_scene = mgr_loader.singleton._db_scene;
                if (null != l_scene)
                {
                    int le_type = mgr_loader.singleton._dh_cam.get_idx_switch_cam();
                    pd_look_game_point l_PD = l_scene.get_camera_info(le_type);
                    if (null != l_PD)
                    {
                        if (null != l_cam._orbit_cam)
                        {
                            // _dh_cam here is the same camera already held in l_cam.
                            mgr_loader.singleton._dh_cam.swich_cam(l_PD.gameObject.transform, l_PD._tf_target.transform, 1.0f, null);
                        }
                    }
                }
            }
        }

        // Cleared in every path so a later call cannot act on the same container.
        _obj_con = null;
        _complete = true;
    }
    //--------------------------------------------------

    public void callback_interface()
    {
        _complete = true;
    }
    //--------------------------------------------------

    public void callback_net_cmd()
    {
        _complete = true;
    }
    //--------------------------------------------------

    public bool is_check_info()
    {
        return true;
    }
    //--------------------------------------------------

    public void check_panel()
    {
    }

    //--------------------------------------------------

    public void on_ok_continue()
    {
        // Compares the player's coins with the hidden continue cost constant. When short, a yes/no
        // message is shown whose buttons call on_buy_cash or on_dont_buy_cash by name on this game
        // object.
        if (FenteRio.web.singleton._user_info._coin < (ulong)table_common.singleton.get_constant(ZENVOVIA.e_constant.CONSTANT_HIDDEN_CONTINUE_CASH_COST))
        {
            string l_txt = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CONTINUE_COST_LACK);
            e_ui_msg l_type = e_ui_msg._e_yes_no;
            string l_cb_m1 = "on_buy_cash";
            string l_cb_m2 = "on_dont_buy_cash";
            ui_panel_msg l_msg = mgr_gui.singleton.show_msg(e_ui_msg_type._e_notice,
                table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.COST_LACK_ALARM_CHAGE_ASK_TEXT),
                l_type, gameObject, l_cb_m1, l_cb_m2);
            if (null != l_msg)
            {
                l_msg.set_text_notice_and_btn(l_type, l_txt, table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.POPUP_ITEM_INFO_BUTTON_OK), table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.CANCEL));
            }
        }
        else
        {
            // Registered on the quest manager before the request is sent so the reply can find
            // this condition.
            mgr_quest.singleton._condi_evt_hidden = this;
            FenteRio.web.singleton.send_hd_continue_req(mgr_quest.singleton._id_hidden, 
                mgr_quest.singleton._e_HIDDEN_DUNGEON_CREATION_TYPE, null);
        }
    }
    //--------------------------------------------------

    public void complete_continue_play()
    {
        // Same steps as on_buy_coin_for_continue: restore characters, restart the HUD timer and
        // clear _init_continue.
        continue_play();
        mgr_gui.singleton.request_hud_time(null, true);
        _init_continue = false;
    }
    //--------------------------------------------------

    public void on_dont_buy_cash()
    {
        // Declining to buy reopens the continue panel, which routes back to on_ok_continue or
        // on_cancel_continue and destroys itself after 20 seconds. If no panel is available, the
        // continue counts as cancelled.
        ui_panel_continue l_pl_temp = mgr_gui.singleton.request_pl_continue();
        if(null != l_pl_temp)
        {
            l_pl_temp.set_cb_yes(this, "on_ok_continue");
            l_pl_temp.set_cb_no(this, "on_cancel_continue");
            l_pl_temp.set_self_destroy(20.0f);
            l_pl_temp.start_panel();
        }
        else
        {
            _cpl_continue = true;
        }
    }
    //------------------------------------------------------------

    public void on_buy_coin_for_continue()
    {
        continue_play();
        mgr_gui.singleton.request_hud_time(null, true);
        _init_continue = false;
    }

    //-------------------------------------------------------------

    public void on_buy_coin_exit_for_continue(bool p_val)
    {
        // p_val is not read; the panel is reopened exactly as in on_dont_buy_cash.
        ui_panel_continue l_ui = mgr_gui.singleton.request_pl_continue();
        if(null != l_ui)
        {
            l_ui.set_cb_yes(this, "on_ok_continue");
            l_ui.set_cb_no(this, "on_cancel_continue");
            l_ui.set_self_destroy(20.0f);
            l_ui.start_panel();
        }
        else
        {
            _cpl_continue = true;
        }
    }
    //-------------------------------------------------------------

    public void on_cancel_continue()
    {
        // _cpl_continue marks that the continue offer has ended without continuing.
        _cpl_continue = true;
    }
    //-------------------------------------------------------------

    public void continue_play()
    {
        // Resets the global alpha lock, re-enables the main effect camera and the player's
        // material. It then runs two passes: first friendly characters from the quest manager,
        // then every active team member. Each character is reset, gets its PARTY quest buffs at
        // STAGE_BEGIN and returns to AI targeting.
        obj_quest l_quest = mgr_quest.singleton.get_active();

        obj_control l_player = mgr_obj.singleton.get_self_control();
        mgr_blackboard.singleton._pd_lock_alpha.reset();
        mgr_input.singleton.set_main_eff_cam(true);
        if (null != l_player)
            l_player.request_reset_material();

        obj_container l_lead_con = null;
        if (null != l_player)
            l_lead_con = l_player.get_leader_active_team();

        // The shared list is cleared before each fill because the getters add to it by reference.
        _lst_conti.Clear();
        mgr_quest.singleton.get_char_by_friendship_no_constrain(e_friendship._e_friend, ref _lst_conti);
        foreach (obj_container l_con in _lst_conti)
        {
            if (null == l_con)
                continue;

            if (null != l_con._avatar)
                l_con._avatar.request_alpha_reest(0.1f, null);

            l_con.reset_info();
            l_con.end_pd_skill_info();
            l_con.reset_material();
            l_con.apply_additive_cool();
            l_con.return_dissolve();

            if (null != l_quest)
            {
                info_quest l_quest_info = l_quest.get_info_quest();
                for (int i = 0; i < l_quest_info._lst_target.Count; ++i)
                {
                    // Each target entry gets this container's cid before its buff is added, so
                    // after the loops the entries hold the last processed container's cid.
                    l_quest_info._lst_target[i]._caster_cid = l_con.get_cid();
                    if (l_quest_info._lst_target[i]._e_target == ZENVOVIA.e_target.PARTY)
                        l_con.add_buff_target_by_quest(l_quest_info._lst_target[i], ZENVOVIA.e_buff_push.STAGE_BEGIN);
                }
            }

            if (null != l_lead_con)
            {
                if (null != l_lead_con._skill._leader)
                {
                    info_skill l_info_skill = l_lead_con._skill._leader.get_skill_info();
                }
            }

            l_con.change_state_ai(StateID.ai_targeting);
        }

        _lst_conti.Clear();
        obj_avatar_team l_team = null != l_player ? l_player.get_active_avatar_team() : null;
        if (null != l_team)
        {
            l_team.get_team_members_all(ref _lst_conti);
            foreach (obj_container l_con in _lst_conti)
            {
                if (null == l_con)
                    continue;

                if (null != l_con._avatar)
                    l_con._avatar.request_alpha_reest(0.1f, null);

                l_con.reset_info();
                l_con.end_pd_skill_info();
                l_con.reset_material();
                l_con.apply_additive_cool();
                l_con.return_dissolve();
                // Only the team pass forces cooldown, and only when this is not the first
                // selection and the skill cool time flag is on.
                if (!mgr_input.singleton.is_first_select() && mgr_obj.singleton._b_skill_cool_time)
                    l_con.set_force_cool(true);

                if (null != l_quest)
                {
                    info_quest l_quest_info = l_quest.get_info_quest();
                    for (int i = 0; i < l_quest_info._lst_target.Count; ++i)
                    {
                        l_quest_info._lst_target[i]._caster_cid = l_con.get_cid();
                        if (l_quest_info._lst_target[i]._e_target == ZENVOVIA.e_target.PARTY)
                            l_con.add_buff_target_by_quest(l_quest_info._lst_target[i], ZENVOVIA.e_buff_push.STAGE_BEGIN);
                    }
                }

                l_con.change_state_ai(StateID.ai_targeting);
            }
        }
        if (null != l_player)
        {
            // Runs after both passes so active skills and their UI reflect the restored team.
            l_player.request_set_skill_actve_team();
            mgr_gui.singleton.request_set_act_skill();
        }
    }

    public void check_tuto_ui()
    {
    }

    public void check_explain_quest()
    {
    }
}
