/*
 * Runs each battle or quest for the game as one MonoBehaviour, which every caller reaches through
 * the static singleton set in Awake. Each run starts when a quest prefab is built and started
 * through request_quest_next_seq or request_quest_by_id. The characters it spawns are tracked in
 * _mdic_obj and checked on a timer by the check_dead coroutine. Ending a battle is a request/reply
 * pair: a request_* method shows a processing message, sets _b_lock_quest and stores a callback,
 * and the matching apply_* reply hides the message, clears the lock and calls that callback. The
 * remove_quest* paths tear the battle down, hand control to process_next_step to choose the next
 * screen and scene, and destroy the quest object. Separate sections handle the fellowship helper,
 * the team data packed for pvp, siege and crusader fights, and tutorials, including the
 * instant-tutorial completion list kept in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// All other code reaches this component through mgr_quest.singleton, so exactly one live instance
/// is expected in the scene.
/// </summary>
public class mgr_quest : MonoBehaviour
{
    // 생성에 필요한 정보.
    public GameObject _root;

    /// <summary>
    /// Id of the scenario quest that request_quest_next_seq builds next; online it is overwritten
    /// from server data each time that method runs.
    /// </summary>
    public int _seq_quest = 0; // quest sequence.

    // 진행 중 퀘스트.
    public obj_quest _active_quest;

    // for web.
    public query_empty _cb_web_quest;
    /// <summary>
    /// Each of these callbacks is stored by its request_* method and invoked by the apply_* method
    /// that handles the matching server reply.
    /// </summary>
    public query_quest_end _query_qt_end;
    public query_hidden_quest_end _query_hidden_qt_end;
    public query_quest_rw_select _query_qt_rw_select;
    public query_update_game_result _query_game_result;
    /// <summary>
    /// Set true when an end, enter, exit or reward request goes out and false in the apply_* reply;
    /// while true, request_quest_next_seq and the tutorial starters return null.
    /// </summary>
    public bool _b_lock_quest;
    public bool _b_skip_tuto;  //튜토리얼 skip

    // 퀘스트 종료 후 세이브를 위한 이전 정보.
    public prev_data_for_result _prev_data_for_result;

    // quest end에서 전송해야할 hidden dungeon 정보.
    public List<FenteRio.st_enemy> _selected_hidden_dungeon__st_enemy_list__underlings;
    /// <summary>
    /// Cleared again by apply_hidden_qt_dungeon_enter after a successful enter reply.
    /// </summary>
    public bool _enter_hidden_dungeon_from_result_ui;

    // 수정 정보..
    public List<obj_quest> _lst_pool = new List<obj_quest>();
    public List<obj_quest> _lst_pool_repeat = new List<obj_quest>();
    /// <summary>
    /// Scratch list so that remove_char_by_friendship can collect matches first and delete them
    /// only after the scan of _mdic_obj is finished.
    /// </summary>
    public List<obj_container> _lst_del = new List<obj_container>();
    public List<obj_container> _lst_create = new List<obj_container>();
    /// <summary>
    /// Refilled on each pass of check_dead and emptied by stop_check_dead.
    /// </summary>
    public List<obj_container> _lst_dead = new List<obj_container>();

    /// <summary>
    /// Every character spawned by the create_char* methods, keyed by avatar id; several containers
    /// can share one key, so the scanning helpers walk each key's list.
    /// </summary>
    MultiDictionary<int, obj_container> _mdic_obj = new MultiDictionary<int, obj_container>();
    public Vector3 _v_position = Vector3.zero;
    /// <summary>
    /// is_first_seq_quest compares _seq_quest with this, and request_quest_next_seq compares the
    /// server's epic index with it.
    /// </summary>
    public int _first_seq_quest = 100000;
    /// <summary>
    /// Seconds that check_dead waits between passes; with 1.0 the resurrection check runs about
    /// once a second.
    /// </summary>
    public float _wait_check_dead = 1.0f;
    /// <summary>
    /// Emptied at the start of calc_drop_reward.
    /// </summary>
    public List<obj_container> _lst_temp = new List<obj_container>();
    public List<GameObject> _lst_drop_eff = new List<GameObject>();
    /// <summary>
    /// Scale passed to every drop effect that calc_drop_reward loads.
    /// </summary>
    public Vector3 _v_drop_item_scale = new Vector3(1.5f, 1.5f, 1.5f);
    /// <summary>
    /// calc_drop_reward treats this list as the set of enemies that share one manual coin drop and
    /// counts how many of them are dead.
    /// </summary>
    public List<obj_container> _lst_inst_create = new List<obj_container>();

    /// <summary>
    /// Taken from the quit flag of remove_quest_fail or send_quest_fail; in send_quest_fail it
    /// selects the forced end type instead of the fail end type.
    /// </summary>
    private bool _remove_quest_from_panel_msg = false;
    /// <summary>
    /// When true, a DUNGEON_END reply in apply_hidden_dungeon_end also tears the opened hidden
    /// dungeon down.
    /// </summary>
    private bool _hidden_dungeon_quit_from_panel_msg = false;

    public bool _hidden_dungeon_opened = false;
    public bool _hidden_dungeon_success = false;
    public obj_quest _hidden_dungeon_quest;
    public FenteRio.packet_quest_end.response _quest_end_resp = null;
    public FenteRio.packet_hidden_dungeon_end.response _hidden_quest_end_resp = null;
    /// <summary>
    /// When true, request_hidden_dungeon_end sends nothing and replays the stored
    /// _hidden_quest_end_resp through apply_hidden_dungeon_end.
    /// </summary>
    public bool _hidden_dungeon_clear_opened_dungeon = false;
    public FenteRio.st_hidden_dungeon_result _hidden_quest_result = null;
    /// <summary>
    /// Makes request_hidden_dungeon_end run at most once per dungeon;
    /// initialize_hidden_dungeon_info resets it.
    /// </summary>
    public bool _hidden_dungeon_end_called;

    public query_hidden_quest _qy_hidden_qt_packet;

    /// <summary>
    /// Cleared on every remove path so that reward data from one quest never carries into the next.
    /// </summary>
    public qt_condi _qt_reward_info = null;
    /// <summary>
    /// process_next_step reads info_next and info_previous from this scene to find the dungeon to
    /// open next.
    /// </summary>
    public scene_info _scene_dungenon = null;
    public FenteRio.st_expect_reward _expect_reward = null;

    /// <summary>
    /// Battle-only data; released by finalize_battle_data during pre_remvoe_process.
    /// </summary>
    public util_battle.inbattle_data _inbattle_data = new util_battle.inbattle_data();

    /// <summary>
    /// Filled through the out parameter of send_and_wait_server_response and set true by
    /// on_hidden_dungeon_end_req; the check delegate reports it back.
    /// </summary>
    bool _get_response__on_hidden_dungeon_end_req;

    List<obj_container> _lst_curr_enemy = new List<obj_container>();
    /// <summary>
    /// Hidden-dungeon id sent with every hidden-dungeon quest end request.
    /// </summary>
    public string _id_hidden = string.Empty;

    /// <summary>
    /// Set by request_end_scenario_quest_retry; online, request_quest_next_seq builds this quest
    /// unless the server's epic index equals _first_seq_quest.
    /// </summary>
    int _scenario_quest_id;
    bool _get_response__on_quest_end_req__scenario_retry;

    /// <summary>
    /// Callback stored by request_condi_net_cmd and run by apply_condi_net_cmd; clear_all_avatar
    /// and clear_all drop it.
    /// </summary>
    public query_empty _qy_codi_net_cmd = null;

    /// <summary>
    /// Keeps set_clear_grade to one evaluation per battle; initialize_battle_data clears it.
    /// </summary>
    bool _b_clear_grade_checked;

    public bool _is_main_lobby = false;

    // for pvp2.
    public FenteRio.packet_pvp2_start.response _pvp2_start_resp = null;
    public FenteRio.packet_tpvp_start.response _tpvp_start_resp = null;
    public FenteRio.user_info _opponent_user_info = null;
    public FenteRio.packet_pvp2_end.response _pvp2_end_resp = null;
    public FenteRio.packet_tpvp_end.response _tpvp_end_resp = null;
    public FenteRio.packet_crusader_update.response _crusader_end_resp = null;
    public FenteRio.packet_invasion_battle_end.response _personal_siege_end_resp = null;
    public query_empty _qy_pvp2_end_resp = null;
    public query_empty _qy_tpvp_end_resp = null;
    public query_empty _qy_crusader_end_resp = null;
    public query_empty _qy_personal_siege_end_resp = null;

    // 전역 지정 라인.
    // 어딘찬 귀찮아서 이렇게 씀.
    static mgr_quest m_singleton = null;

    /// <summary>
    /// Returns null until some instance's Awake has run.
    /// </summary>
    public static mgr_quest singleton
    {
        get
        {
            return m_singleton;
        }
    }

    /// <summary>
    /// When non-null, request_move and check_dead handle the crusader enemy team by slot;
    /// pack_crusader_data sets it and return_crusader clears it.
    /// </summary>
    public obj_avatar_team _team_enemy_crusader = null;

    // 히든 퀘스트 생성 등급.
    public int _hidd_occur_grade = 0;
    /// <summary>
    /// The pending continue condition; apply_hd_die, fail_hd_die, apply_hd_continue and
    /// fail_hd_continue each consume it by setting it back to null.
    /// </summary>
    public qt_condi _condi_evt_hidden = null;
    public obj_quest _o_qt_evt_hidden = null;
    public FenteRio.st_hidden_dungeon2 _hidden_dungeon2 = null;
    public FenteRio.e_HIDDEN_DUNGEON_CREATION_TYPE _e_HIDDEN_DUNGEON_CREATION_TYPE;

    // 난투전에서 사용할 Matching Callback
    public query_matching _query_matching;

    /// <summary>
    /// Target tower built by pack_team_data in slot 5; clear_qt_team_data drops it.
    /// </summary>
    public qt_char_data _qt_siege_target = null;
    /// <summary>
    /// Enemy table ids for the siege towers; 0 means no tower is added.
    /// </summary>
    public int _enemy_tower = 0;
    public int _enemy_tower_target = 0;

    /// <summary>
    /// Team data for the current mode; index 0 is the enemy team for crusader and personal siege
    /// and the summoned friend for fellowship, and siege mode may hold null placeholder entries.
    /// </summary>
    public List<qt_team_data> _lst_team_data = new List<qt_team_data>();
    public List<qt_team_data> _lst_my_team_data = new List<qt_team_data>();
    /// <summary>
    /// Resources gathered while teams are packed; is_exist_load_data scans it so that each resource
    /// id is queued once.
    /// </summary>
    public List<pre_load_info> _lst_pre_load = new List<pre_load_info>();
    public List<int> _lst_siege_enemy = new List<int>();
    public List<info_enemy_package> _lst_enemy_package = new List<info_enemy_package>();
    /// <summary>
    /// Number of null placeholders query_siege_matching adds, so deploy positions 0 to 6 can be
    /// assigned directly.
    /// </summary>
    public int _max_siege_team = 7;
    public int _max_siege_slot = 5;
    public float _enemy_tower_scale = 2.0f;

    /// <summary>
    /// Defender chosen by query_siege_matching; sent in each siege attack result.
    /// </summary>
    public bool _update_siege = false;
    public FenteRio.user_info _siege_defend_user = null;
    /// <summary>
    /// Polled every frame by process_init_quest until the quest finishes its init, then started and
    /// cleared.
    /// </summary>
    public obj_quest _init_quest = null;

    bool _get_response__on_rvr_matching_rep_req;
    List<FenteRio.user_info> _rvr_user_info_list = null;

    /// <summary>
    /// Reset to null by create_quest at the start of every quest.
    /// </summary>
    public obj_container _con_last_hitter = null;
    public obj_container _con_fellowship = null;
    /// <summary>
    /// The container that held the fellowship slot before the friend was summoned;
    /// remove_fellowship_char puts it back.
    /// </summary>
    private obj_container _con_save = null;

    /// <summary>
    /// _b_fellowship turns on with build_fellowship_friend; _b_fellowship_init records that
    /// process_fellowship_char has finished the one-time setup.
    /// </summary>
    public bool _b_fellowship = false;
    public bool _b_fellowship_init = false;

    /// <summary>
    /// Cleared together with the rest of the fellowship state in remove_fellowship_char.
    /// </summary>
    public FenteRio.user_info _user_summon = null;

    public obj_avatar_team _team_enemy_personal_siege = null;
    /// <summary>
    /// Computed by is_last_personal_siege before each personal siege fight;
    /// is_all_part_dead_personal_siege needs it to be true.
    /// </summary>
    public bool _b_personal_siege_last_team = false;


    private void Awake()
    {
        // Runs before any Start, so other components can use singleton from their own Start.
        m_singleton = this;
    }


    // Use this for initialization
    void Start()
    {


    }


    // Update is called once per frame
    void Update()
    {
        // Each frame polls the quest waiting for init and then the fellowship helper waiting for
        // load.
        process_init_quest();
        process_fellowship_char();

    }

    /// <summary>
    /// True when the current scenario sequence is still the starting one held in _first_seq_quest.
    /// </summary>
    public bool is_first_seq_quest()
    {
        if (_seq_quest == _first_seq_quest)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the sequence directly; online, request_quest_next_seq overwrites it with server data.
    /// </summary>
    public void set_seq_quest(int p_id)
    {
        _seq_quest = p_id;
    }

    /// <summary>
    /// Collects every character of the given friendship first and removes them afterwards, because
    /// removing from _mdic_obj while its key lists are being enumerated would break the loop.
    /// </summary>
    public void remove_char_by_friendship(e_friendship p_e_val)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    _lst_del.Add(con);
                }
            }
        }

        foreach (obj_container con in _lst_del)
        {
            // The character leaves the local map and is then handed to mgr_obj for removal by cid.
            _mdic_obj.Remove(con);
            mgr_obj.singleton.remove_container_obj_by_cid(con.get_cid(), false);
        }
        // Empties the scratch list so that the next caller starts clean.
        _lst_del.Clear();
    }

    /// <summary>
    /// Stops tracking one character; a container unknown to mgr_obj is destroyed here, while a
    /// known one is left for mgr_obj to remove.
    /// </summary>
    public void remove_char(obj_container p_con)
    {
        if (null == p_con)
        {
            return;
        }
        _mdic_obj.Remove(p_con);

        if (mgr_obj.singleton.get_obj_by_cid(p_con.get_cid()) == null)
        {
            GameObject.DestroyObject(p_con.gameObject);
        }
        else
        {
            mgr_obj.singleton.remove_container_obj_by_cid(p_con.get_cid(), false);
        }
    }

    /// <summary>
    /// Sets the open flag and the current hidden quest, and re-arms request_hidden_dungeon_end by
    /// clearing its guard and the replay flag.
    /// </summary>
    public void initialize_hidden_dungeon_info(bool p_opened, obj_quest p_obj_quest)
    {
        set_current_hidden_dungeon_opened(p_opened);
        set_current_hidden_dungeon(p_obj_quest);
        _hidden_dungeon_end_called = false;
        _hidden_dungeon_clear_opened_dungeon = false;
    }

    /// <summary>
    /// Re-arms set_clear_grade for a new battle and, outside the web test scene, records a snapshot
    /// of the current user data with the start time reset to DateTime.MinValue.
    /// </summary>
    public void initialize_battle_data(int p_quest_index)
    {
        _b_clear_grade_checked = false;

        if (!FenteRio.web_test_scene.is_web_test())
        {
            singleton._prev_data_for_result._start_time = DateTime.MinValue;
            util_user_data.get_current_user_data(ref singleton._prev_data_for_result._user_data);
        }
    }

    /// <summary>
    /// Creates the in-battle data if it is missing, then fills it for the given plundered mine and
    /// party.
    /// </summary>
    public void initialize_battle_data__personal_siege_plunder(FenteRio.user_info p_user_info, FenteRio.st_invasion.st_match_mine p_st_match_mine, int p_party_index)
    {
        if (this._inbattle_data == null)
        {
            _inbattle_data = new util_battle.inbattle_data();
        }
        _inbattle_data.initialize__personal_siege_plunder(p_user_info, p_st_match_mine, p_party_index);
    }

    /// <summary>
    /// Releases battle data when there is any; safe to call more than once in a row.
    /// </summary>
    public void finalize_battle_data()
    {
        if (this._inbattle_data == null)
        {
            return;
        }
        _inbattle_data.release_data();
    }

    /// <summary>
    /// Mirrors the flag into _b_value of the saved panel info, when that info exists.
    /// </summary>
    void set_current_hidden_dungeon_opened(bool p_opened)
    {
        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

        if (info != null)
        {
            info._b_value = p_opened;
        }

        _hidden_dungeon_opened = p_opened;
    }

    void set_current_hidden_dungeon(obj_quest p_obj_quest)
    {
        _hidden_dungeon_quest = p_obj_quest;
    }


    /// <summary>
    /// Removes every tracked character from the blackboard, and from mgr_obj when mgr_obj still
    /// holds it, then empties the map; unlike remove_char it destroys nothing that mgr_obj does not
    /// know.
    /// </summary>
    public void clear_all_avatar()
    {
        _lst_del.Clear();
        _lst_inst_create.Clear();

        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                mgr_blackboard.singleton.remove_container(con);
                if (mgr_obj.singleton.get_obj_by_cid(con.get_cid()) == null)
                {
                    continue;
                }

                mgr_obj.singleton.remove_container_obj_by_cid(con.get_cid(), false);
            }
        }
        // The map is cleared only after the loop, so that the enumeration above is not disturbed.
        _mdic_obj.Clear();

        _qy_codi_net_cmd = null;

        _lst_drop_eff.Clear();
    }

    /// <summary>
    /// Forgets all tracked characters and pending lists without removing any object from the
    /// blackboard or mgr_obj.
    /// </summary>
    public void clear_all()
    {
        _lst_create.Clear();
        _lst_del.Clear();
        _mdic_obj.Clear();
        _qy_codi_net_cmd = null;
    }

    /// <summary>
    /// Sends every living, active character of the given friendship to AI state p_id; characters
    /// still loading store the state so that it applies once they are loaded.
    /// </summary>
    public void change_state_by_friendship(StateID p_id, e_friendship p_e_val)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    if (con.is_dead())
                        continue;

                    if (!con.is_active())
                        continue;

                    if (con.is_loaded())
                    {
                        con.change_state_ai(p_id);
                    }
                    else
                    {
                        con.set_load_next_ai_state(p_id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the player's clear grade into a success end type once per battle: grade 3 gives high,
    /// 2 gives mid and 1 gives low. Any other grade is logged and leaves the earlier end type in
    /// place.
    /// </summary>
    public void set_clear_grade()
    {
        if (_b_clear_grade_checked)
        {
            return;
        }

        obj_control _con = mgr_obj.singleton._ctl_self;

        if (null != _con)
        {
            // The raw grade is stored in the result data even when it is out of range.
            uint _grade = _con.get_clear_grade();
            singleton._prev_data_for_result._clear_grade = _grade;

            switch (_grade)
            {
                case 3:
                    singleton._prev_data_for_result._quest_end_type = FenteRio.e_quest_end_type.e_succeed_high;
                    break;

                case 2:
                    singleton._prev_data_for_result._quest_end_type = FenteRio.e_quest_end_type.e_succeed_mid;
                    break;

                case 1:
                    singleton._prev_data_for_result._quest_end_type = FenteRio.e_quest_end_type.e_succeed_low;
                    break;

                default:
                    log_reporter.ReportError("invliad clear grade.");
                    break;
            }
        }

        // Set even when there is no player control, so a second call does nothing until
        // initialize_battle_data runs.
        _b_clear_grade_checked = true;
    }
    /// <summary>
    /// The inverse of set_clear_grade: e_succeed_mid gives 2, and every type other than the three
    /// success levels, such as a failure, gives 0.
    /// </summary>
    public static uint get_clear_grade_from_quest_end_type(FenteRio.e_quest_end_type p_quest_end_type)
    {
        switch (p_quest_end_type)
        {
            case FenteRio.e_quest_end_type.e_succeed_low: return 1;
            case FenteRio.e_quest_end_type.e_succeed_mid: return 2;
            case FenteRio.e_quest_end_type.e_succeed_high: return 3;
        }
        return 0;
    }

    /// <summary>
    /// Tears a battle down after a failure or a quit: common cleanup, mode-specific team returns,
    /// clearing, process_next_step with fail set to true, and then destruction of the quest.
    /// </summary>
    public void remove_quest_fail(obj_quest p_quest, bool p_quit_from_panel_msg)
    {
        // p_quest must be non-null; it is read here and again by pre_remvoe_process.
        UnityEngine.Debug.Log(string.Format("remove_quest_fail -------------> next {0} ", p_quest.name));

        log_reporter.ReportLog_CurrentDepth(100, "[begin] --- remove_quest_fail()");

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        int _id = p_quest.get_quest_id();

        obj_control _con_team = mgr_obj.singleton.get_self_control();

        // The common cleanup runs before anything else, including for the hidden mode that returns
        // early below.
        pre_remvoe_process(p_quest);

        // Kept for send_quest_fail, where it selects between the forced and fail end types.
        _remove_quest_from_panel_msg = p_quit_from_panel_msg;

        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

        if (info != null)
        {
            // pvp drops the opponent and the pending end callback so that neither reaches the next
            // battle.
            if (info._e_type == ui_panel_info.e_type._pvp)
            {
                this._opponent_user_info = null;
                _qy_pvp2_end_resp = null;
            }
            else if (info._e_type == ui_panel_info.e_type._tpvp)
            {
                // Team pvp first hands the player's teams back to their normal layout through the
                // control.
                if(null != _ctl)
                {
                    _ctl.return_team_pvp();
                }
                this._opponent_user_info = null;
                _qy_tpvp_end_resp = null;
            }
            else if (info._e_type == ui_panel_info.e_type._collection)
            {

            }
            else if (info._e_type == ui_panel_info.e_type._avatar_information)
            {

            }
            else if (info._e_type == ui_panel_info.e_type._personal_siege)
            {
                // Personal siege resets the active team's info, lets the control drop the siege
                // team, and then clears this manager's enemy team.
                if (null != _ctl)
                {
                    obj_avatar_team team = _ctl.get_active_avatar_team();
                    if (team != null)
                        team.reset_info_all(false);

                    _ctl.return_personal_siege();
                }
                return_personal_siege();
            }
            else if (info._e_type == ui_panel_info.e_type._crusader)
            {
                if (null != _ctl)
                {
                    obj_avatar_team team = _ctl.get_active_avatar_team();
                    if (team != null)
                        team.reset_info_all(false);

                    _ctl.return_crusader();
                }
                return_crusader();
            }
            else if (info._e_type == ui_panel_info.e_type._siege)
            {
                // Siege hands the active siege team back to the control.
                if (null != _ctl)
                {
                    _ctl.return_siege_active_team();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._hidden)
            {
                // Hidden mode stops here; its teardown happens through the hidden dungeon end
                // replies, which call remove_quest_opened_hidden_dungeon.
                return;
            }
        }

        // Turns the UI 3D camera back on for the menus that follow.
        mgr_gui.singleton.set_ui_3d_cam(true);
        p_quest._b_remove = true;
        // Read before the quest object is destroyed below.
        bool b_next_quest = p_quest._b_next_quest;

        mgr_input.singleton.set_lock_control(false);
        // Removes every blackboard container before clear_all_avatar removes the tracked
        // characters themselves.
        mgr_blackboard.singleton.clear_all_container();

        clear_all_avatar();
        clear_qt_team_data();
        _qt_reward_info = null;

        if (null != p_quest)
        {
            // A finish block restores the active team the quest recorded for its end, then clears
            // that block.
            if (p_quest._finish_qt._check)
            {
                if (null != _con_team)
                {
                    // 초상화로 교체ㅐ.
                    _con_team.set_active_team(p_quest._finish_qt._active_player);
                }
                p_quest._finish_qt.clear();
            }

            //start next step.
            process_next_step(p_quest, true);

            // The quest leaves the pool before its object is destroyed, so calc_perform no longer
            // reaches it.
            _lst_pool.Remove(p_quest);

            GameObject.DestroyObject(p_quest.gameObject);
        }

        // Unlike remove_quest, the next quest is built at once without first asking the server to
        // start it.
        if (b_next_quest)
        {
            request_quest_next_seq();
        }

        log_reporter.ReportLog_CurrentDepth(100, "[end] --- remove_quest_fail()");
    }

    // 퀘스트 완전 삭제.
    public void remove_quest(obj_quest p_quest)
    {
        // Tears a battle down after a normal end; tutorial quests go to remove_quest_tut instead.
        // The order is: common cleanup, mode returns, clearing, the seq update in single mode,
        // process_next_step with fail false, destruction, and a server quest start if
        // _b_next_quest is set.
        log_reporter.ReportLog_CurrentDepth(100, "[begin] --- remove_quest()");

        // Cleared first, even when p_quest is null and the method returns at once.
        _lock_prolog = false;

        if (null == p_quest)
        {
            return;
        }

        // Tutorial quests skip every battle teardown step here.
        if (p_quest._b_tut_quest)
        {
            remove_quest_tut(p_quest);
            return;
        }

        mgr_gui.singleton.set_ui_3d_cam(true);
        mgr_input.singleton.set_main_eff_cam(true);
        p_quest._b_remove = true;
        obj_control _ctl = mgr_obj.singleton._ctl_self;

        pre_remvoe_process(p_quest);


        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
        // A normal end is never a quit from the panel message.
        _remove_quest_from_panel_msg = false;

        if (info != null)
        {
            if (info._e_type == ui_panel_info.e_type._pvp)
            {
            }
            else if (info._e_type == ui_panel_info.e_type._tpvp)
            {
                if (null != _ctl)
                {
                    _ctl.return_team_pvp();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._crusader)
            {
                if (null != _ctl)
                {
                    _ctl.return_crusader();
                }
                return_crusader();
            }
            else if (info._e_type == ui_panel_info.e_type._personal_siege)
            {
                if (null != _ctl)
                {
                    _ctl.return_personal_siege();
                }
                return_personal_siege();
            }
            else if (info._e_type == ui_panel_info.e_type._siege)
            {
                if (null != _ctl)
                {
                    _ctl.return_siege_active_team();
                }
            }
        }

        // Read before the quest object is destroyed below.
        bool b_next_quest = p_quest._b_next_quest;

        mgr_blackboard.singleton.clear_all_container();
        // Unlike remove_quest_fail, the active quest reference is dropped here.
        _active_quest = null;
        _qt_reward_info = null;

        clear_all_avatar();
        clear_qt_team_data();

        if (null != _ctl)
        {
            obj_avatar_team team = _ctl.get_active_avatar_team();
            if (team != null)
            {
                team.reset_info_all(false);
            }
        }

        if (null != p_quest)
        {
            // A finish block restores the active team the quest recorded, then clears that block.
            if (p_quest._finish_qt._check)
            {
                obj_control _con_team = mgr_obj.singleton.get_self_control();
                if (null != _con_team)
                {
                    _con_team.set_active_team(p_quest._finish_qt._active_player);
                }
                p_quest._finish_qt.clear();
            }

            // refresh seq.
            if (mgr_network.singleton._b_single)
            {
                // In single mode the next id comes from the quest itself, and a value of 0 or
                // below keeps the current one; online, request_quest_next_seq reads the id from
                // server data instead.
                if (p_quest.get_next() > 0)
                {
                    _seq_quest = p_quest.get_next();
                }
            }

            // With fail false and _b_next_quest set, process_next_step only clears the panel info,
            // so no scene load is requested here.
            process_next_step(p_quest, false);
            _lst_pool.Remove(p_quest);
            GameObject.DestroyObject(p_quest.gameObject);
        }

        // The server is asked to start the next quest first; its reply,
        // on_quest_start_req__next_seq, builds it.
        if (b_next_quest)
        {
            request__quest_start__next_seq();
        }

        log_reporter.ReportLog_CurrentDepth(100, "[end] --- remove_quest()");
    }

    /// <summary>
    /// The cleanup shared by the remove paths that call it: cameras, fellowship, skills, the dead
    /// check, input, battle data and preview. Quests whose next step is
    /// _e_scenario_not_remove_pre_process stop after that part, keeping team info and the pvp
    /// responses.
    /// </summary>
    public void pre_remvoe_process(obj_quest p_quest)
    {
        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

        // The main camera is restored before the fellowship helper is removed and the skills are
        // reset.
        mgr_input.singleton.set_main_eff_cam(true);
        mgr_input.singleton.return_main_camera();
        remove_fellowship_char();
        mgr_blackboard.singleton.reset_skill();
        stop_check_dead();
        mgr_input.singleton.set_lock_control(false);

        // Releases the in-battle data before the preview reset.
        mgr_quest.singleton.finalize_battle_data();

        mgr_blackboard.singleton.reset_preview();

        // The caller still finishes its own teardown after this early return.
        if (p_quest._e_next_step == e_qt_next_step._e_scenario_not_remove_pre_process)
            return;

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        if (null != _ctl)
        {
            obj_avatar_team team = _ctl.get_active_avatar_team();
            if (team != null)
            {
                if (null != info)
                {
                    // Crusader and personal siege team info is not reset here; their remove paths
                    // reset it themselves.
                    if (info._e_type != ui_panel_info.e_type._crusader
                    && info._e_type != ui_panel_info.e_type._personal_siege)
                    {
                        team.reset_info_all(false);
                    }
                }
            }
        }

        // pvp and team pvp start and end data are dropped so a later battle never reads them.
        _pvp2_start_resp = null;
        _pvp2_end_resp = null;
        _qy_pvp2_end_resp = null;
        _tpvp_start_resp = null;
        _tpvp_end_resp = null;
        _qy_tpvp_end_resp = null;

        // Clears mgr_obj's _b_change_mtl flag for the next battle.
        mgr_obj.singleton._b_change_mtl = false;
    }


    /// <summary>
    /// Resets the active team's info before a new quest starts; a null quest is logged and ignored.
    /// </summary>
    public void pre_start_process(obj_quest p_quest)
    {
        if (null == p_quest)
        {
            log_reporter.ReportError("pre_start_process():quest i null.");
            return;
        }

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        if (null != _ctl)
        {
            obj_avatar_team team = _ctl.get_active_avatar_team();
            if (team != null)
            {
                team.reset_info_all(false);
            }
        }
    }


    // db에 저장하기 위해 다음 시퀀스로 강제 진행.
    public void request_quest_start_next_seq()
    {
        // Sends the server's current epic index as a quest start; the reply goes to
        // on_quest_start_req__next_seq, which builds the quest.
        FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
        int _request_info_index = (int)_qt_info._epic_idx;
        FenteRio.web.singleton.request_quest_start(_request_info_index, on_quest_start_req__next_seq);
    }

    /// <summary>
    /// Same request as the public variant, used by remove_quest after a normal end.
    /// </summary>
    private void request__quest_start__next_seq()
    {
        FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
        int _request_info_index = (int)_qt_info._epic_idx;
        FenteRio.web.singleton.request_quest_start(_request_info_index, on_quest_start_req__next_seq);
    }

    /// <summary>
    /// p_parameters[0] is the success flag; the wait popup is closed first, then success builds the
    /// next quest and failure shows a fixed message with no quest built.
    /// </summary>
    public void on_quest_start_req__next_seq(object[] p_parameters)
    {
        if (mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        bool _create = true;
        // The reply array must carry a bool at index 0, or this cast throws.
        bool _success = (bool)p_parameters[0];
        if (false == _success)
        {
            log_reporter.ReportWarning_server_res("on_quest_start_req__next_seq. faild.");
            _create = false;
        }
        // singleton.request_quest_next_seq can still return null if the quest lock is set.
        if (_create)
        {
            singleton.request_quest_next_seq();
        }
        else
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "엘피스 생성 실패.", e_ui_msg._e_ok, null, null, null);
        }
    }

    // 퀘스트 완전 삭제. 
    // 이건 재 플레이에서 갑자기 팅기건 거시기
    // 보상은 예전에 이미 받았다.
    public void remove_quest_do_nothing(obj_quest p_quest)
    {
        // Tears down without the common cleanup, without process_next_step and without a next
        // quest; apply_hidden_qt_dungeon_enter uses it when the enter reply carries an error.
        mgr_gui.singleton.set_ui_3d_cam(true);
        // p_quest must be non-null; it is dereferenced before the later null check.
        p_quest._b_remove = true;

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
        if (info != null)
        {
            // Only team pvp and siege hand teams back; pvp does nothing here.
            if (info._e_type == ui_panel_info.e_type._pvp)
            {
            }
            else if (info._e_type == ui_panel_info.e_type._tpvp)
            {
                if (null != _ctl)
                {
                    _ctl.return_team_pvp();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._siege)
            {
                if (null != _ctl)
                {
                    _ctl.return_siege_active_team();
                }
            }
        }

        // The parts of pre_remvoe_process used here are skill reset, stopping the dead check and
        // unlocking input.
        mgr_blackboard.singleton.reset_skill();
        stop_check_dead();
        mgr_input.singleton.set_lock_control(false);
        mgr_blackboard.singleton.clear_all_container();
        _active_quest = null;
        _qt_reward_info = null;

        clear_all_avatar();
        clear_qt_team_data();

        if (null != _ctl)
        {
            obj_avatar_team team = _ctl.get_active_avatar_team();
            if (team != null)
            {
                team.reset_info_all();
            }
        }

        if (null != p_quest)
        {
            _lst_pool.Remove(p_quest);
            GameObject.DestroyObject(p_quest.gameObject);
        }
    }

    // 열린 히든던전 종료.
    public void remove_quest_opened_hidden_dungeon(obj_quest p_quest)
    {
        // Tears down an opened hidden dungeon; it is reached from an exit reply with no error, or
        // from DUNGEON_END when the player quit from the panel message. p_quest must be non-null.
        UnityEngine.Debug.Log(string.Format("remove_quest_opened_hidden_dungeon -------------> next {0} ", p_quest.name));

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        int _id = p_quest.get_quest_id();

        obj_control _con_team = mgr_obj.singleton.get_self_control();

        mgr_gui.singleton.set_ui_3d_cam(true);
        p_quest._b_remove = true;

        mgr_blackboard.singleton.reset_skill();
        stop_check_dead();

        // Read before the quest object is destroyed below.
        bool b_next_quest = p_quest._b_next_quest;

        mgr_input.singleton.set_lock_control(false);
        mgr_blackboard.singleton.clear_all_container();

        if (null != _ctl)
        {
            obj_avatar_team team = _ctl.get_active_avatar_team();
            if (team != null)
            {
                team.reset_info_all();
            }
        }

        clear_all_avatar();
        clear_qt_team_data();
        _qt_reward_info = null;

        // From here the steps follow remove_quest_fail: restore the finish team, run
        // process_next_step as a failure, leave the pool and destroy.
        if (null != p_quest)
        {
            if (p_quest._finish_qt._check)
            {
                if (null != _con_team)
                {
                    // 초상화로 교체ㅐ.
                    _con_team.set_active_team(p_quest._finish_qt._active_player);
                }
                p_quest._finish_qt.clear();
            }

            //start next step.
            process_next_step(p_quest, true);

            // The quest leaves the pool so later calc_perform broadcasts skip it.
            _lst_pool.Remove(p_quest);

            GameObject.DestroyObject(p_quest.gameObject);
        }

        // The next quest is built directly, without a server start request.
        if (b_next_quest)
        {
            request_quest_next_seq();
        }
    }


    // 퀘스트 퍼포먼스 계산.
    public void calc_perform(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count = 1)
    {
        // Sends the event to each pooled quest; tutorials are not pooled by create_quest and so
        // never receive it. The count defaults to 1.
        foreach (obj_quest qt in _lst_pool)
        {
            qt.calc_perform(p_e_friend, p_type, p_code, p_count);
        }
    }

    /// <summary>
    /// Same broadcast as calc_perform, through each quest's resurgent handler.
    /// </summary>
    public void calc_perform_resurgent(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count)
    {
        foreach (obj_quest qt in _lst_pool)
        {
            qt.calc_perform_resurgent(p_e_friend, p_type, p_code, p_count);
        }
    }

    public obj_quest get_active()
    {
        return _active_quest;
    }

    /// <summary>
    /// Builds and starts the next scenario quest; it returns null when the id is 0 or below, the
    /// lock is set, the table has no entry or the prefab fails. Tutorial quests branch off to
    /// request_quest_next_tut; others start, become active, put the team on the blackboard and
    /// start the dead check.
    /// </summary>
    public obj_quest request_quest_next_seq()
    {
        // Online the id comes from server data; single mode keeps whatever remove_quest last set.
        if (false == mgr_network.singleton._b_single)
        {
            FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
            // For example, with the default _first_seq_quest of 100000, an epic index of 100000 is
            // used as is; any other index is replaced by _scenario_quest_id, and 0 there makes the
            // method return null below.
            if ((int)_qt_info._epic_idx == _first_seq_quest)
            {
                _seq_quest = (int)_qt_info._epic_idx;
            }
            else
            {
                _seq_quest = _scenario_quest_id;
            }
        }

        // Ids of 0 or below mean that there is no quest to build.
        if (_seq_quest <= 0)
            return null;

        // No new quest while an end or enter request is still waiting for its reply.
        if (_b_lock_quest)
            return null;

        info_quest _info_quest = table_quest.singleton.find_quest(_seq_quest);
        if (null == _info_quest)
            return null;

        // create_quest also adds a non-tutorial quest to _lst_pool and resets the cameras and
        // hitter state.
        obj_quest qt = create_quest(_info_quest.info_res);

        if (null == qt)
            return null;

        // Resets the active team's info before the quest's state is built.
        singleton.pre_start_process(qt);

        // Tutorial quests go through the tutorial path and skip the active-quest and team setup.
        if (qt._b_tut_quest)
        {
            request_quest_next_tut(_seq_quest, qt);
            return qt;
        }

        mgr_blackboard.singleton.reset_skill();
        mgr_input.singleton.reset_selected();

        // Info must be set before the state machine is built and started.
        qt.set_info(_seq_quest);
        qt.set_quest_to_state();
        qt.change_state(StateID.qt_start);
        _active_quest = qt;

        // The player's active team joins the blackboard and shows shadows for the battle.
        obj_control team = mgr_obj.singleton.get_self_control();
        if (null != team)
        {
            team.add_active_team_into_blackboard();
            team.set_active_team_shadow(true);
        }

        // Starts the check_dead coroutine by name; stop_check_dead stops it.
        start_check_dead();
        return qt;
    }

    /// <summary>
    /// Builds a quest by table id for pvp, siege, crusader and team pvp; unlike
    /// request_quest_next_seq it checks no lock, has no tutorial branch and does not switch the
    /// quest to qt_start.
    /// </summary>
    public obj_quest request_quest_by_id(int p_id)
    {
        // Battle data is re-armed before the quest is built.
        singleton.initialize_battle_data(p_id);

        info_quest _info_quest = table_quest.singleton.find_quest(p_id);
        if (null != _info_quest)
        {
            obj_quest qt = create_quest(_info_quest.info_res);
            if (null != qt)
            {
                mgr_blackboard.singleton.reset_skill();
                mgr_input.singleton.reset_selected();

                qt.set_info(p_id);
                // The state is built but not entered; for siege, pack_team_data_net stores the
                // quest in _init_quest so that process_init_quest starts it.
                qt.set_quest_to_state();


                obj_control team = mgr_obj.singleton.get_self_control();
                // The quest is active before the team is registered and the dead check starts.
                _active_quest = qt;
                if (null != team)
                {
                    team.add_active_team_into_blackboard();
                    team.set_active_team_shadow(true);
                }

                start_check_dead();

            }
            return qt;
        }
        return null;
    }

    /// <summary>
    /// Sends each living character of one side to its spawn point p_spawn and returns how many
    /// moves were requested. Crusader and personal siege enemy teams are handled by team slots 0 to
    /// 4; otherwise tracked characters are used, and the fellowship helper is left out.
    /// </summary>
    public int request_move(int p_spawn, e_friendship p_val, query_arrive_with_con p_callback)
    {
        int _count = 0;
        db_scene _db = mgr_loader.singleton._db_scene;

        // Example for the crusader branch: slot 2 empty and slot 4 dead gives three moves from
        // slots 0, 1 and 3, and a return value of 3.
        if (p_val == e_friendship._e_enemy && _team_enemy_crusader != null)
        {
            for (int i = 0; i < 5; i++)
            {
                if (null != _db)
                {
                    Transform my_pos = _db.get_spawn_pos(p_spawn, i);

                    obj_container _con = _team_enemy_crusader.get_avatar_container_from_team_slot(i);
                    if (null == _con)
                        continue;

                    // Dead members are moved straight to their spawn point and are not counted.
                    if (_con.is_dead())
                    {
                        _con.set_position(my_pos.position);
                    }
                    else
                    {
                        // The waiting state and respawn info are set before the path move, so the
                        // member waits for p_callback at its new spawn slot.
                        _con.change_state_ai(StateID.ai_waiting);
                        _con.set_respawn_info(p_spawn, i);
                        _con.request_move_dt_by_path(null, p_callback, my_pos);
                        ++_count;
                    }
                }
            }
            return _count;
        }

        // Same slot handling as the crusader branch, for the personal siege enemy team.
        if (p_val == e_friendship._e_enemy && _team_enemy_personal_siege != null)
        {
            for (int i = 0; i < 5; i++)
            {
                if (null != _db)
                {
                    Transform my_pos = _db.get_spawn_pos(p_spawn, i);

                    obj_container _con = _team_enemy_personal_siege.get_avatar_container_from_team_slot(i);
                    if (null == _con)
                        continue;

                    if (_con.is_dead())
                    {
                        _con.set_position(my_pos.position);
                    }
                    else
                    {
                        _con.change_state_ai(StateID.ai_waiting);
                        _con.set_respawn_info(p_spawn, i);
                        _con.request_move_dt_by_path(null, p_callback, my_pos);
                        ++_count;
                    }
                }
            }
            return _count;
        }

        // Tracked characters use the spawn index that create_char stored through
        // set_enemy_some_info.
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_val)
                {
                    if (con.is_dead())
                        continue;

                    // The summoned friend keeps its own position.
                    if (null != singleton._con_fellowship && con == singleton._con_fellowship)
                        continue;

                    if (null != _db)
                    {
                        // If there is no scene db, nothing is moved or counted.
                        Transform my_pos = _db.get_spawn_pos(p_spawn, con.get_enemy_some_info());

                        con.request_move_dt_by_path(null, p_callback, my_pos);
                        ++_count;
                    }
                }
            }
        }
        return _count;
    }


    // p_group : 길찾기 그룹.
    public int request_move_path(int p_group, e_friendship p_val, query_arrive_with_con p_callback)
    {
        // Sends each living character of one side to its team position in path group p_group and
        // returns the count.
        int _count = 0;

        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_val)
                {
                    if (con.is_dead())
                        continue;

                    if (null != singleton._con_fellowship && con == singleton._con_fellowship)
                        continue;

                    db_scene _db = mgr_loader.singleton._db_scene;

                    if (null != _db)
                    {
                        Transform my_pos = _db.get_team_pos(p_group, con.get_enemy_some_info());
                        // A missing team position skips the move for that character.
                        if (null != my_pos)
                            con.request_move_dt_by_path(null, p_callback, my_pos);

                        // The count grows for each living match while the scene db exists, even
                        // when no position was found for it.
                        ++_count;
                    }
                }
            }
        }
        return _count;
    }


    // 퀘스트 클리어.
    public void request_qt_end(int p_id_quest, query_quest_end p_callback, query_hidden_quest_end p_hidden_callback)
    {
        // Reports a cleared quest: shows the processing message, sets the lock, stores both
        // callbacks and then branches on the saved panel type. With no saved panel info nothing is
        // sent, and the lock and message stay until some reply clears them.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        // The lock stays set until apply_quest_end, apply_hidden_quest_end or apply_condi_net_cmd
        // runs.
        _b_lock_quest = true;

        _query_qt_end = p_callback;
        _query_hidden_qt_end = p_hidden_callback;

        obj_control _ctl = mgr_obj.singleton.get_self_control();

        UnityEngine.Debug.Log(string.Format("start---------------request_qt_end {0}---", p_id_quest));

        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
        // A cleared quest is never a quit from the panel message.
        _remove_quest_from_panel_msg = false;
        if (info != null)
        {
            if (info._e_type == ui_panel_info.e_type._pvp)
            {

            }
            else if (info._e_type == ui_panel_info.e_type._tpvp)
            {
                if (null != _ctl)
                {
                    _ctl.return_team_pvp();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._siege)
            {
                UnityEngine.Debug.Log(string.Format("{0}---", info._e_type));

                FenteRio.st_rvr_attack_result _result = new FenteRio.st_rvr_attack_result();
                _result._b_win = true;
                // A siege win reports the number of the player's dead siege members; the tower and
                // kill counts are sent as 0.
                _result._death_avatar_count = (uint)_ctl.get_count_siege_team_dead_member();
                _result._defence_user_info = _siege_defend_user;
                _result._destroy_tower_count = 0;
                _result._kill_avatar_count = 0;
                FenteRio.web.singleton.send_quest_end_req((uint)p_id_quest, _result);
            }
            else if (info._e_type == ui_panel_info.e_type._hidden)
            {
                UnityEngine.Debug.Log(string.Format("{0}---", info._e_type));


                // Hidden mode goes through request_hidden_dungeon_end with success set and no
                // callbacks.
                singleton.request_hidden_dungeon_end(p_id_quest, true, null, null, false);
            }
            else if (info._e_type == ui_panel_info.e_type._evt_hidden)
            {
                UnityEngine.Debug.Log(string.Format("{0}---", info._e_type));

                // The e_succeed default is replaced by the end type set_clear_grade stores; if the
                // grade was already checked this battle, the stored type is reused.
                FenteRio.e_quest_end_type _e_type = FenteRio.e_quest_end_type.e_succeed;
                singleton.set_clear_grade();
                _e_type = singleton._prev_data_for_result._quest_end_type;

                // The db ids of the current dungeon team go with the end request.
                List<string> _lst = util_avatar.get_current_dungeon_team_avatar_db_id_list();
                FenteRio.web.singleton.send_hd_quest_end_req(singleton._id_hidden, singleton._e_HIDDEN_DUNGEON_CREATION_TYPE
                                                        , _e_type, _lst);
            }
            else
            {
                UnityEngine.Debug.Log(string.Format("{0}---", info._e_type));

                FenteRio.e_quest_end_type _e_type = FenteRio.e_quest_end_type.e_succeed;
                singleton.set_clear_grade();
                _e_type = singleton._prev_data_for_result._quest_end_type;

                List<string> _lst = util_avatar.get_current_dungeon_team_avatar_db_id_list();
                // Other panel types send a normal quest end with no reply callback argument.
                FenteRio.web.singleton.send_quest_end_req((uint)p_id_quest, _e_type, null, _lst);
            }
        }

        UnityEngine.Debug.Log(string.Format("end---------------request_qt_end {0}---", p_id_quest));
    }

    /// <summary>
    /// Ends a pvp battle: with both an opponent and a start response it sends the win value, team
    /// power and surviving avatars; otherwise it applies a null result at once so that the callback
    /// still runs and the lock is released.
    /// </summary>
    public void request_pvp2_qt_end(query_empty p_callback)
    {
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        _b_lock_quest = true;

        _qy_pvp2_end_resp = p_callback;
        _remove_quest_from_panel_msg = false;

        FenteRio.user_info _opp_info = this._opponent_user_info;
        // The start response supplies the win value the server expects back.
        if (_opp_info != null && _pvp2_start_resp != null)
        {
            obj_control _ctl = mgr_obj.singleton._ctl_self;
            // The current team dps, cast to an unsigned value, is sent as team power.
            uint _team_power = (uint)_ctl.get_dps_cur_team();
            List<uint> _lst_alive = new List<uint>();
            _ctl.get_lst_act_team_ava(ref _lst_alive);
            FenteRio.web.singleton.send_pvp2_end_req(_opp_info._aid, _pvp2_start_resp._win_value, _team_power, _lst_alive);
            _lst_alive.Clear();
        }
        else
        {
            apply_pvp2_quest_end(null);
        }
    }

    /// <summary>
    /// The team pvp counterpart of request_pvp2_qt_end, built from the team pvp avatar list.
    /// </summary>
    public void request_tpvp_qt_end(query_empty p_callback)
    {
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        _b_lock_quest = true;

        _qy_tpvp_end_resp = p_callback;
        _remove_quest_from_panel_msg = false;

        FenteRio.user_info _opp_info = this._opponent_user_info;
        if (_opp_info != null && _tpvp_start_resp != null)
        {
            obj_control _ctl = mgr_obj.singleton._ctl_self;
            uint _team_power = (uint)_ctl.get_dps_cur_team();
            List<uint> _lst_alive = new List<uint>();
            // Fills _lst_alive with the avatars the control reports for team pvp.
            _ctl.get_lst_team_pvp_ava(ref _lst_alive);
            FenteRio.web.singleton.send_tpvp_end_req(_opp_info._aid, _tpvp_start_resp._win_value, _team_power, _lst_alive);
            _lst_alive.Clear();
        }
        else
        {
            apply_tpvp_quest_end(null);
        }
    }

    /// <summary>
    /// Ends a crusader battle by sending the status of every avatar on both sides; the killer map
    /// starts null and is passed by reference so that the helpers can fill it.
    /// </summary>
    public void request_crusader_qt_end(query_empty p_callback)
    {
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        _b_lock_quest = true;

        _qy_crusader_end_resp = p_callback;
        _remove_quest_from_panel_msg = false;

        FenteRio.st_avatar_status_list _lst_info = new FenteRio.st_avatar_status_list();

        // Team data 0 is the packed crusader enemy team made by pack_crusader_data.
        qt_team_data _team_my = get_qt_team_data(0);
        Dictionary<string, string> _dic_my_killer = null;
        if (_team_my != null)
        {
            _team_my.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }

        obj_control _ctl = mgr_obj.singleton._ctl_self;
        // The player's active team adds its own status and kill records to the same list.
        obj_avatar_team _crusader_enemy = _ctl.get_active_avatar_team();
        if (_crusader_enemy != null)
        {
            _crusader_enemy.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }
        // The stored callback runs later, in apply_crusader_quest_end.
        FenteRio.web.singleton.send_crusader_update_req(_lst_info, _dic_my_killer);
    }



    /// <summary>
    /// Sends the same status report as request_crusader_qt_end but without the processing message,
    /// the lock or a callback; send_quest_fail uses it.
    /// </summary>
    public void request_crusader_qt_end_fail()
    {
        Dictionary<string, string> _dic_my_killer = null;
        FenteRio.st_avatar_status_list _lst_info = new FenteRio.st_avatar_status_list();
        obj_control _ctl = mgr_obj.singleton._ctl_self;

        qt_team_data _team_my = get_qt_team_data(0);
        if (_team_my != null)
        {
            _team_my.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }

        obj_avatar_team _crusader_enemy = _ctl.get_active_avatar_team();
        if (_crusader_enemy != null)
        {
            _crusader_enemy.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }
        FenteRio.web.singleton.send_crusader_update_req(_lst_info, _dic_my_killer);
    }


    // 가지고 있는 정보 초기화.
    public void apply_pvp2_quest_end(FenteRio.packet_pvp2_end.response _resp)
    {
        // Handles the pvp end reply: hides the processing message, drops the saved pvp packet,
        // releases the lock, stores the response and calls the stored callback. The apply methods
        // below follow the same pattern for their own modes.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        mgr_blackboard.singleton.remove_save_packet(e_save_packet._pvp);

        // Released before the callback, so the callback may start a new quest.
        _b_lock_quest = false;

        _pvp2_end_resp = _resp;
        if (null != _qy_pvp2_end_resp)
        {
            // The callback reads the result through _pvp2_end_resp.
            _qy_pvp2_end_resp();
        }
    }

    // 가지고 있는 정보 초기화.
    public void apply_tpvp_quest_end(FenteRio.packet_tpvp_end.response _resp)
    {
        // Team pvp version: the saved _tpvp packet is dropped and the response goes to
        // _tpvp_end_resp.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        mgr_blackboard.singleton.remove_save_packet(e_save_packet._tpvp);

        _b_lock_quest = false;

        _tpvp_end_resp = _resp;
        if (null != _qy_tpvp_end_resp)
        {
            _qy_tpvp_end_resp();
        }
    }

    // 가지고 있는 정보 초기화.
    public void apply_crusader_quest_end(FenteRio.packet_crusader_update.response _resp)
    {
        // Crusader version: the saved _crusader packet is dropped and the response goes to
        // _crusader_end_resp.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        mgr_blackboard.singleton.remove_save_packet(e_save_packet._crusader);

        _b_lock_quest = false;

        _crusader_end_resp = _resp;
        if (null != _qy_crusader_end_resp)
        {
            _qy_crusader_end_resp();
        }
    }

    // 가지고 있는 정보 초기화.
    public void apply_personal_siege_quest_end(FenteRio.packet_invasion_battle_end.response _resp)
    {
        // Personal siege version: the saved _personal_siege packet is dropped and the response
        // goes to _personal_siege_end_resp.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        mgr_blackboard.singleton.remove_save_packet(e_save_packet._personal_siege);

        _b_lock_quest = false;

        _personal_siege_end_resp = _resp;
        if (null != _qy_personal_siege_end_resp)
        {
            _qy_personal_siege_end_resp();
        }
    }

    // 가지고 있는 정보 초기화.
    public void apply_quest_end(FenteRio.packet_quest_end.response _resp)
    {
        // Normal quest version: the saved _normal_qt packet is dropped and the response is passed
        // straight to the stored callback.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        mgr_blackboard.singleton.remove_save_packet(e_save_packet._normal_qt);

        _b_lock_quest = false;

        _quest_end_resp = _resp;
        if (null != _query_qt_end)
        {
            _query_qt_end(_resp);
        }
    }

    /// <summary>
    /// Unlike the other apply methods, this one removes no saved packet.
    /// </summary>
    public void apply_hidden_quest_end(FenteRio.packet_hidden_dungeon_end.response _resp)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        _b_lock_quest = false;

        _hidden_quest_end_resp = _resp;
        if (null != _query_hidden_qt_end)
        {
            _query_hidden_qt_end(_resp);
        }
    }

    /// <summary>
    /// Runs when the enter request gets no reply before the auto-expire time, and shows a message
    /// box above the current popup depth.
    /// </summary>
    public void panel_msg_time_expire_callback__hidden_qt_dungeon_enter()
    {
        int _depth = mgr_gui.singleton.get_popup_depth();
        mgr_gui.singleton.request_message_box(get_coding_string.common.msg_doesnt_get_reply__request_hidden_qt_dungeon_enter(), e_ui_msg._e_ok, _depth);
    }

    // 히든 퀘스트 던젼 입장.
    public void request_hidden_qt_dungeon_enter(string p_dungeon_id, query_hidden_quest p_callback)
    {
        // Shows a processing message that expires on its own and calls the timeout handler above,
        // then sets the lock and sends the enter request for the dungeon id.
        mgr_gui.singleton.show_msg(
            e_ui_msg_type._e_processing,
            string.Empty,
            e_ui_msg._e_none,
            null,
            null,
            null,
            Constant.Logic._panel_msg_auto_expire_time,
            panel_msg_time_expire_callback__hidden_qt_dungeon_enter
        );
        // apply_hidden_qt_dungeon_enter releases the lock whatever the error code is.
        _b_lock_quest = true;
        _qy_hidden_qt_packet = p_callback;

        UnityEngine.Debug.Log(string.Format("---------------request_hidden_qt_dungeon_enter---"));

        FenteRio.web.singleton.send_dungeon_enter_req(p_dungeon_id);
    }

    /// <summary>
    /// Handles the enter reply: the lock is released, the level goes into the saved panel info and
    /// the active quest is restarted on success; on error the active quest is torn down without
    /// follow-up. The callback then receives the raw list.
    /// </summary>
    public void apply_hidden_qt_dungeon_enter(int p_error, List<object> p_list)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        _b_lock_quest = false;

        // p_list is read before p_error is checked, so it must hold at least five entries even for
        // an error reply.
        string _uuid = p_list[0].ToString();
        string _id = p_list[1].ToString();
        string _lvl_str = p_list[2].ToString();
        // Entry 4 must parse as an unsigned integer; for example "12" stores 12 in _value_1.
        uint _lvl = uint.Parse(p_list[4].ToString());

        // 0 is the only success code.
        if (p_error == 0)
        {
            mgr_blackboard.singleton._save_pl_info._value_1 = (int)_lvl;

            if (false == singleton._enter_hidden_dungeon_from_result_ui)
            {
                log_reporter.ReportError("deprecated");
            }

            // Re-enters qt_start so the active quest restarts inside the dungeon.
            if (null != _active_quest)
            {
                _active_quest.change_state(StateID.qt_start);
            }

            singleton._enter_hidden_dungeon_from_result_ui = false;
        }
        else
        {
            // Any error tears the active quest down with remove_quest_do_nothing.
            remove_quest_do_nothing(_active_quest);
        }

        // The callback runs for success and error alike.
        if (null != _qy_hidden_qt_packet)
        {
            _qy_hidden_qt_packet(p_list);
        }
    }

    // 히든 퀘스트 던젼 퇴장. 
    public void request_hidden_dungeon_end(
        int p_quest_id,
        bool p_success,
        query_hidden_quest p_callback__hidden_quest,
        query_empty p_callback__condi_net_cmd,
        bool p_quit_from_panel_msg
    )
    {
        // Ends a hidden dungeon in one of three ways: replay a stored result, send an exit for a
        // failed opened dungeon, or send a hidden_dungeon_end for a dungeon that was not opened.
        // The guard makes later calls return until initialize_hidden_dungeon_info re-arms it.
        log_reporter.ReportLog_CurrentDepth(100, "[begin] --- request_hidden_dungeon_end()");

        // A second call for the same dungeon does nothing.
        if (_hidden_dungeon_end_called)
            return;

        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
        // The quest id, uuid and damage all come from the saved panel info, so it must exist.
        if (null == info)
        {
            log_reporter.ReportError("ui_panel_info is null.");
            return;
        }

        // The processing message and callback are set up first; apply_hidden_dungeon_end hides the
        // message and runs the callback through apply_condi_net_cmd.
        request_condi_net_cmd(p_callback__condi_net_cmd);

        _hidden_dungeon_quit_from_panel_msg = p_quit_from_panel_msg;
        _hidden_dungeon_success = p_success;


        // The end result was already received, so it is applied locally as if a DUNGEON_END reply
        // had arrived.
        if (_hidden_dungeon_clear_opened_dungeon)
        {
            singleton.apply_hidden_dungeon_end(0, FenteRio.ws_packet.PID.DUNGEON_END, _hidden_quest_end_resp);
        }
        else if (_hidden_dungeon_opened)
        {
            // An opened dungeon sends no end request on success.
            if (p_success)
            {
                //참가 허들이 성공한 경우에는 종료 시 아무런 요청을 보내지 않는다.
            }
            else
            {
                // A failed opened dungeon sends the exit request.
                request_hidden_dungeon_end__hidden_qt_dungeon_exit(p_callback__hidden_quest);
            }
        }
        else
        {
            // A dungeon that was not opened sends the full end request, with _str_val as the quest
            // id, _str_val_1 as the uuid and _value_2 as the damage.
            reqeust_hidden_dungeon_end__hidden_dungeon_end(
                (uint)p_quest_id,
                info._str_val,
                info._str_val_1,
                (uint)info._value_2
            );
        }

        // Set after whichever path ran, so even an opened dungeon that sent nothing cannot be
        // ended twice.
        _hidden_dungeon_end_called = true;
        log_reporter.ReportLog_CurrentDepth(100, "[end] --- request_hidden_dungeon_end()");
    }

    /// <summary>
    /// Dispatches a hidden dungeon reply by packet id: an exit reply goes to
    /// apply_hidden_qt_dungeon_exit and an end reply to apply_hidden_quest_end. Both then finish
    /// the condi net command and clear the current hidden quest.
    /// </summary>
    public void apply_hidden_dungeon_end(int p_error, FenteRio.ws_packet.PID p_pid, FenteRio.packet_hidden_dungeon_end.response p_resp)
    {
        // Packet ids other than these two only get the shared steps after the switch.
        switch (p_pid)
        {
            case FenteRio.ws_packet.PID.DUNGEON_EXIT:
                singleton.apply_hidden_qt_dungeon_exit(p_error);
                break;

            case FenteRio.ws_packet.PID.DUNGEON_END:
                singleton.apply_hidden_quest_end(p_resp);

                // A quit from the panel also tears down the opened dungeon once the end result has
                // arrived.
                if (_hidden_dungeon_quit_from_panel_msg)
                {
                    remove_quest_opened_hidden_dungeon(_active_quest);
                }
                break;
        }

        // Hides the processing message from request_condi_net_cmd and runs its callback.
        singleton.apply_condi_net_cmd();

        // For an opened dungeon the response is kept so that a later call can replay it.
        if (_hidden_dungeon_opened)
        {
            _hidden_quest_end_resp = p_resp;
        }

        // The dungeon quest reference is cleared, while the open flag keeps its value.
        set_current_hidden_dungeon(null);
    }

    /// <summary>
    /// Packs the arguments into an object array whose order
    /// send_and_wait_server_response__hidden_dungeon_end__send_packet reads back, then lets mgr_gui
    /// send the packet and wait for the reply.
    /// </summary>
    void reqeust_hidden_dungeon_end__hidden_dungeon_end(uint _quest_index, string _quest_id, string _quest_uuid, uint _damage, FenteRio.st_mission_prog_info _st_mission_prog_info = null)
    {
        log_reporter.ReportLog_CurrentDepth(100, "[send] --- hidden_dungeon_end");

        // The order here must match the casts in the send delegate: index, id, uuid, damage,
        // mission info.
        object[] _list = {
            _quest_index,
            _quest_id,
            _quest_uuid,
            _damage,
            _st_mission_prog_info
        };

        // mgr_gui calls this delegate to send, and may call it again, with the same argument
        // array.
        mgr_gui.send_and_wait_server_response__send_packet send_packet = send_and_wait_server_response__hidden_dungeon_end__send_packet;
        mgr_gui.send_and_wait_server_response__check_get_server_response check_get_server_response = send_and_wait_server_response__hidden_dungeon_end__check_get_server_response;
        FenteRio.web.on_req__callback finish_popup_request = new FenteRio.web.on_req__callback(on_hidden_dungeon_end_req);

        // The out flag is written by mgr_gui; on_hidden_dungeon_end_req sets it true when the
        // reply arrives.
        mgr_gui.singleton.send_and_wait_server_response(
            out _get_response__on_hidden_dungeon_end_req, //out
            send_packet, //in
            _list, //in
            check_get_server_response, //in
            finish_popup_request //in
        );
    }

    /// <summary>
    /// mgr_gui polls this to see whether the reply has come in.
    /// </summary>
    public bool send_and_wait_server_response__hidden_dungeon_end__check_get_server_response()
    {
        return _get_response__on_hidden_dungeon_end_req;
    }

    /// <summary>
    /// Unpacks the array built by reqeust_hidden_dungeon_end__hidden_dungeon_end; a change in type
    /// or order there breaks these casts.
    /// </summary>
    public void send_and_wait_server_response__hidden_dungeon_end__send_packet(object[] p_parameters)
    {
        // The index must be boxed as uint; a boxed int would fail this unboxing cast.
        uint _quest_index = (uint)p_parameters[0];
        string _quest_id = (string)p_parameters[1];
        string _quest_uuid = (string)p_parameters[2];
        uint _damage = (uint)p_parameters[3];
        FenteRio.st_mission_prog_info _st_mission_prog_info = (FenteRio.st_mission_prog_info)p_parameters[4];

        FenteRio.web.on_req__callback o_hidden_dungeon_end_req = new FenteRio.web.on_req__callback(on_hidden_dungeon_end_req);
        FenteRio.web.singleton.send_hidden_dungeon_end_req(
            _quest_index,
            _quest_id,
            _quest_uuid,
            _damage,
            o_hidden_dungeon_end_req,
            _st_mission_prog_info
        );
    }

    /// <summary>
    /// Reply handler: marks the response as received so that the wait loop stops, closes the wait
    /// popup and only logs a failure.
    /// </summary>
    public void on_hidden_dungeon_end_req(object[] p_parameters)
    {
        log_reporter.ReportLog_CurrentDepth(100, "[rep] --- hidden_dungeon_end");
        // Set first so that the check delegate reports the reply even if the code below returns
        // early.
        _get_response__on_hidden_dungeon_end_req = true;

        if (mgr_gui.singleton.get_server_response_wait_popup_created())
            mgr_gui.singleton.request_finish_server_response_wait_popup();

        // A failure only leaves a warning in the log and changes no quest state.
        bool _success = (bool)p_parameters[0];
        if (_success == false)
        {
            log_reporter.ReportWarning_server_res("on_hidden_dungeon_end_req. faild.");
            return;
        }
    }

    /// <summary>
    /// Timeout handler for the exit request; shows a message box above the current popup depth.
    /// </summary>
    public void expire_time_callback__request_hidden_qt_dungeon_exit()
    {
        int _depth = mgr_gui.singleton.get_popup_depth();
        mgr_gui.singleton.request_message_box(get_coding_string.common.msg_doesnt_get_reply__request_hidden_qt_dungeon_exit(), e_ui_msg._e_ok, _depth);
    }

    // 성공/실패 상관없이 던젼 입장 재료 소모.
    public void request_hidden_dungeon_end__hidden_qt_dungeon_exit(query_hidden_quest p_callback)
    {
        // Shows an auto-expiring processing message, sets the lock, stores the callback and sends
        // the exit request.
        mgr_gui.singleton.show_msg(
            e_ui_msg_type._e_processing,
            string.Empty,
            e_ui_msg._e_none,
            null,
            null,
            null,
            Constant.Logic._panel_msg_auto_expire_time,
            expire_time_callback__request_hidden_qt_dungeon_exit
        );
        _b_lock_quest = true;
        _qy_hidden_qt_packet = p_callback;

        UnityEngine.Debug.Log(string.Format("---------------request_hidden_qt_dungeon_exit---"));

        FenteRio.web.singleton.send_dungeon_exit_req(1);
    }

    /// <summary>
    /// Handles the exit reply: releases the lock and, on code 0, tears down the opened dungeon with
    /// its active quest.
    /// </summary>
    public void apply_hidden_qt_dungeon_exit(int p_error)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        _b_lock_quest = false;

        // Any non-zero code leaves the quest in place.
        if (p_error == 0)
        {
            remove_quest_opened_hidden_dungeon(_active_quest);
        }
    }

    // 아이템 선택 정보 요청.
    public void request_qt_rw_select(query_quest_rw_select p_callback)
    {
        // Asks the server for the quest reward selection, with the processing message and the lock
        // set until apply_qt_rw_select.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        _b_lock_quest = true;
        _query_qt_rw_select = p_callback;

        UnityEngine.Debug.Log(string.Format("---------------request_qt_rw_select---"));

        FenteRio.web.singleton.send_quest_reward_select_req();
    }

    /// <summary>
    /// Hides the processing message and passes the reply to the stored callback before the lock is
    /// released.
    /// </summary>
    public void apply_qt_rw_select(FenteRio.packet_quest_reward_select.response _resp)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        UnityEngine.Debug.Log("mgr_quest apply_qt_rw_select");

        // The callback runs while _b_lock_quest is still true, so request_quest_next_seq called
        // from inside it returns null.
        if (null != _query_qt_rw_select)
        {
            _query_qt_rw_select(_resp);
        }

        // Released only after the callback has run.
        _b_lock_quest = false;
    }

    /// <summary>
    /// Sends the acquired avatar exp as an unsigned value and sets the lock, without a processing
    /// message.
    /// </summary>
    public void request_update_game_result(int p_avatar_acqu_exp, query_update_game_result p_callback)
    {
        _b_lock_quest = true;
        _query_game_result = p_callback;

        FenteRio.web.singleton.send_update_game_result((uint)p_avatar_acqu_exp);
    }


    /// <summary>
    /// Same order as apply_qt_rw_select: callback first, then the lock is released.
    /// </summary>
    public void apply_update_game_result(FenteRio.packet_update_game_result.response _resp)
    {
        UnityEngine.Debug.Log("apply_update_game_result");
        if (null != _query_game_result)
        {
            _query_game_result(_resp);
        }

        _b_lock_quest = false;
    }

    /// <summary>
    /// Timeout handler for the processing message shown by request_condi_net_cmd.
    /// </summary>
    public void panel_msg_time_expire_callback__request_condi_net_cmd()
    {
        int _depth = mgr_gui.singleton.get_popup_depth();
        mgr_gui.singleton.request_message_box(get_coding_string.common.msg_doesnt_get_reply__request_condi_net_cmd(), e_ui_msg._e_ok, _depth);
    }

    /// <summary>
    /// Sends no packet itself; it only shows the auto-expiring processing message and stores the
    /// callback that apply_condi_net_cmd will run.
    /// </summary>
    public void request_condi_net_cmd(query_empty p_callback)
    {
        mgr_gui.singleton.show_msg(
            e_ui_msg_type._e_processing,
            string.Empty,
            e_ui_msg._e_none,
            null,
            null,
            null,
            Constant.Logic._panel_msg_auto_expire_time,
            panel_msg_time_expire_callback__request_condi_net_cmd
        );
        // Replaces any earlier callback that was still pending.
        _qy_codi_net_cmd = p_callback;
    }

    /// <summary>
    /// Releases the lock, hides the processing message and runs the stored callback; the callback
    /// is not cleared, so it can run again on a later call.
    /// </summary>
    public void apply_condi_net_cmd()
    {
        UnityEngine.Debug.Log("apply_condi_net_cmd");

        // Released before the callback so that the callback may request a new quest.
        _b_lock_quest = false;
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
        if (null != _qy_codi_net_cmd)
        {
            _qy_codi_net_cmd();
        }
    }

    /// <summary>
    /// Passes the exp to the active quest; with no active quest the exp is ignored.
    /// </summary>
    public void calc_exp(int p_exp)
    {
        // 활성된 미션이 없다.
        if (null == _active_quest)
        {
            return;
        }

        _active_quest.calc_exp(p_exp);
    }

    /// <summary>
    /// Spawns drop effects at p_con's position for a killed enemy. A manual coin drop is split
    /// evenly over the enemies in _lst_inst_create, and the last enemy alive gets the remainder; a
    /// manual reward spawns its next available element.
    /// </summary>
    public void calc_drop_reward(obj_container p_con)
    {
        // 보상 계산.
        _lst_temp.Clear();

        // 수동 지정 처리.

        drop_elem _z_drop_manual = mgr_gui.singleton.request_manual_drop_elem();
        // Without an active quest the manual coin share is worked out but nothing is spawned.
        if (null != _z_drop_manual)
        {
            // The enemy count includes null entries, which are never counted as dead.
            int _cnt_enemy = singleton._lst_inst_create.Count;
            int _cnt_dead = 0;
            for (int i = 0; i < singleton._lst_inst_create.Count; ++i)
            {
                obj_container _con = singleton._lst_inst_create[i];
                if (null != _con)
                {
                    if (_con.is_dead())
                        _cnt_dead++;
                }
            }

            // Example: 3 enemies with 2 dead gives 1 alive, which takes the remainder branch
            // below.
            int _cnt_alive = _cnt_enemy - _cnt_dead;

            uint _coin = _z_drop_manual._total;
            obj_quest _z_active = singleton.get_active();

            if (null != _z_active)
            {
                // When one enemy is left, it receives what the others have not taken, so the
                // shares add up to the total.
                if (_cnt_alive == 1)
                {
                    // With a total of 10 and 3 enemies, each share is 10 / 3 = 3.33, truncated to
                    // 3; the last enemy then gets 10 - 2 * 3 = 4.
                    uint _sub = (uint)((float)_z_drop_manual._total / _cnt_enemy);
                    _coin = _z_drop_manual._total - ((uint)_cnt_dead * _sub);

                    if (false == _z_drop_manual._used_item)
                    {
                        _z_drop_manual._used_item = true;
                    }
                }
                else
                {
                    // Any other alive count gets a plain share, for example a total of 100 over 4
                    // enemies gives 25.
                    _coin = (uint)((float)_z_drop_manual._total / _cnt_enemy);
                }

                // A share of 0 spawns no coin effect.
                if (_coin > 0)
                {
                    _z_drop_manual._calc_coin = _coin;
                    mgr_obj.singleton.load_async_res_drop_eff(e_res_type._effect, _z_drop_manual, _v_drop_item_scale, p_con.get_tf().position, Quaternion.identity);
                }
            }
        }

        // The reward drop works on its own, whether or not a manual coin drop existed.
        manual_drop_info _z_drop_reward = mgr_gui.singleton.request_manual_drop_reward();
        if (null == _z_drop_reward)
        {
            return;
        }

        // Each call spawns at most one element, then marks it used so that the next call takes
        // another.
        drop_elem _z_elem = _z_drop_reward.get_available();
        if (null == _z_elem)
        {
            return;
        }

        // p_con must be non-null, since its transform gives the spawn position.
        mgr_obj.singleton.load_async_res_drop_eff(e_res_type._effect, _z_elem, _v_drop_item_scale, p_con.get_tf().position, Quaternion.identity);

        _z_elem._used_item = true;
    }

    // The first living boss among the quest's characters.
    public obj_container get_boss()
    {
        // The result depends on the enumeration order of _mdic_obj's keys when there are several
        // living bosses.
        foreach (int key in _mdic_obj.Keys)
        {
            foreach (obj_container con in _mdic_obj[key])
            {
                if (null != con && con.is_boss() && false == con.is_dead())
                {
                    return con;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Only in the hidden panel type: forces the boss's max hp from the saved _value with p_hp as
    /// current hp and updates the boss hp UI. An hp of 0 or below counts a hunt for an enemy boss
    /// and forces it into the dead AI state.
    /// </summary>
    public void set_boss_hp(int p_hp)
    {
        bool mission_fail = false;
        obj_container _con = singleton.get_boss();
        if (null != _con)
        {
            UnityEngine.Debug.Log(string.Format("boss {0}, {1}, {2}", _con.get_cid(), _con.get_avatar_name(), p_hp));

            ui_panel_info _info = mgr_blackboard.singleton._save_pl_info;
            // The saved panel info must exist whenever a living boss exists.
            if (_info._e_type == ui_panel_info.e_type._hidden)
            {
                _con.force_max_hp(_info._value, p_hp);
                mgr_gui.singleton.request_ui_hero_hp(_con, _con.get_hp_ratio());

                // For example, request_hidden_dungeon_finish passes 0, which kills the boss.
                if (p_hp <= 0)
                {
                    mission_fail = true;
                }
            }
        }
        // Only reachable with a non-null boss, since the flag is set inside the boss branch.
        if (mission_fail)
        {
            if (null != singleton && _con._char._b_enemy)
            {
                singleton.calc_perform(_con.get_friend_ship(), e_qt_condi._e_hunt, _con._char._id, 1);
            }

            if (null != _con)
            {
                _con.change_state_ai(StateID.ai_dead);
            }
        }
    }

    /// <summary>
    /// Returns the first character of the given side whose enemy table entry has id p_id;
    /// characters without enemy data are skipped.
    /// </summary>
    public obj_container get_enemy_by_enemy_id(e_friendship p_e_val, int p_id)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    info_enemy _enemy = con.get_enemy_data();
                    if (_enemy != null)
                    {
                        if (_enemy.info_id == p_id)
                        {
                            return con;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The same search as the overload above, over every side.
    /// </summary>
    public obj_container get_enemy_by_enemy_id(int p_id)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                info_enemy _enemy = con.get_enemy_data();
                if (_enemy != null)
                {
                    if (_enemy.info_id == p_id)
                    {
                        return con;
                    }
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Adds every dead character of the side plus the living ones that are active; living inactive
    /// characters are left out.
    /// </summary>
    public void get_char_by_friendship(e_friendship p_e_val, ref List<obj_container> p_lst)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    // Read as: skip only when alive and inactive, so dead characters are kept
                    // whether or not they are active.
                    if (con.is_dead() == false && con.is_active() == false)
                    {
                        continue;
                    }
                    p_lst.Add(con);
                }
            }
        }
    }

    /// <summary>
    /// Adds every character of the side, whatever its state.
    /// </summary>
    public void get_char_by_friendship_no_constrain(e_friendship p_e_val, ref List<obj_container> p_lst)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    p_lst.Add(con);
                }
            }
        }
    }

    /// <summary>
    /// Adds every living, active character of any side.
    /// </summary>
    public void get_char_no_dead(ref List<obj_container> p_lst)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.is_dead() || con.is_active() == false)
                {
                    continue;
                }
                p_lst.Add(con);
            }
        }
    }

    /// <summary>
    /// Adds the living, active characters of the side and returns whether any were found; the
    /// fellowship helper is left out, and resurgent characters count even when dead or inactive.
    /// </summary>
    public bool get_char_no_dead_by_friendship(e_friendship p_e_val, ref List<obj_container> p_lst)
    {
        bool _ret = false;

        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    // Resurgent characters skip the alive test, so is_dead_all_enemy stays false
                    // while a resurgent enemy remains.
                    if (false == con.is_resurgent())
                    {
                        if (con.is_dead() || con.is_active() == false)
                        {
                            continue;
                        }
                    }

                    // The summoned friend never appears in these results.
                    if (null != singleton._con_fellowship && con == singleton._con_fellowship)
                        continue;

                    p_lst.Add(con);
                    _ret = true;
                }
            }
        }
        return _ret;
    }

    /// <summary>
    /// Adds each dead character of the side and returns whether any were found.
    /// </summary>
    public bool get_char_of_dead_by_friendsihp(e_friendship p_e_val, ref List<obj_container> p_lst)
    {
        bool _ret = false;

        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    if (con.is_dead() == false)
                    {
                        continue;
                    }
                    p_lst.Add(con);
                    _ret = true;
                }
            }
        }
        return _ret;
    }

    /// <summary>
    /// Same filter as get_char_by_friendship, with a flag telling whether anything was added.
    /// </summary>
    public bool get_char_all_by_friendship(e_friendship p_e_val, ref List<obj_container> p_lst)
    {
        bool _ret = false;

        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    if (con.is_dead() == false && con.is_active() == false)
                    {
                        continue;
                    }
                    p_lst.Add(con);
                    _ret = true;
                }
            }
        }
        return _ret;
    }

    /// <summary>
    /// Started by name so that stop_check_dead can stop it by the same name.
    /// </summary>
    public void start_check_dead()
    {
        StartCoroutine("check_dead");
    }

    /// <summary>
    /// Stops the coroutine and drops the dead list from the last pass.
    /// </summary>
    public void stop_check_dead()
    {
        StopCoroutine("check_dead");
        _lst_dead.Clear();
    }

    /// <summary>
    /// Loops until stopped: each pass collects dead tracked characters, dead members of the
    /// player's active team and of one enemy team, then asks each resurgent one to revive before
    /// waiting _wait_check_dead seconds.
    /// </summary>
    public IEnumerator check_dead()
    {
        while (true)
        {
            // The list is rebuilt from scratch on every pass.
            _lst_dead.Clear();
            foreach (int key in _mdic_obj.Keys)
            {
                List<obj_container> list = _mdic_obj[key];
                foreach (obj_container con in list)
                {
                    if (con.is_dead())
                    {
                        _lst_dead.Add(con);
                    }
                }
            }

            // 아군
            obj_control _ctl_self = mgr_obj.singleton.get_self_control();
            // The player's own dead team members are added after the tracked characters.
            if (_ctl_self != null)
            {
                obj_avatar_team _team = _ctl_self.get_active_avatar_team();
                if (_team != null)
                {
                    _team.get_team_members_of_dead(ref _lst_dead);
                }
            }

            // 적
            if (this._team_enemy_crusader != null)
            {
                // The crusader enemy team wins over the personal siege team; the personal siege
                // team is only checked when no crusader team is set.
                obj_avatar_team _team = this._team_enemy_crusader;
                if (_team != null)
                {
                    _team.get_team_members_of_dead(ref _lst_dead);
                }
            }
            else if (this._team_enemy_personal_siege != null)
            {
                obj_avatar_team _team = this._team_enemy_personal_siege;
                if (_team != null)
                {
                    _team.get_team_members_of_dead(ref _lst_dead);
                }
            }

            // Null entries are skipped before the resurgent check.
            foreach (obj_container con in _lst_dead)
            {
                if (null == con)
                    continue;

                // Only resurgent characters revive; the others stay in the list until the next
                // pass rebuilds it.
                if (con.is_resurgent())
                {
                    con.apply_resurgent();
                }
            }

            // Waits in scaled game time, so the delay follows Time.timeScale.
            yield return new WaitForSeconds(_wait_check_dead);
        }
    }

    // next step!
    public void process_next_step(obj_quest p_quest, bool p_fail)
    {
        // Always cleans up through request_clear_quest first, then chooses the next screen from
        // _e_next_step. A success with _b_next_quest, _e_none and _e_next_scenario only clear the
        // panel info; every other step clears it and then asks mgr_loader to load the base scene.
        request_clear_quest();

        // main load.
        if (false == p_fail && p_quest._b_next_quest)
        {
            // The next quest is requested by the caller, so no scene load happens here.
            mgr_blackboard.singleton._save_pl_info.clear();
            return;
        }

        // Also reached when a failure has _e_none as its next step.
        if (p_quest._e_next_step == e_qt_next_step._e_none)
        {
            mgr_blackboard.singleton._save_pl_info.clear();
            return;
        }

        // _e_hidden, _e_select_dungeon, _e_reward and _e_scenario_not_remove_pre_process below
        // open no screen but still reach the base scene load at the end.
        if (p_quest._e_next_step == e_qt_next_step._e_home)
        {
            mgr_gui.singleton.request_lobby_main();
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_hidden)
        {

        }
        else if (p_quest._e_next_step == e_qt_next_step._e_next_dungeon)
        {
            // Falls back to the world map unless a next dungeon both exists and is found in the
            // scene table.
            bool go_to_next_dungeon = false;

            // An info_next of 0 or below means that no next dungeon is set.
            if (_scene_dungenon != null && _scene_dungenon.info_next > 0)
            {
                UnityEngine.Debug.Log(string.Format("#_scene_dungenon {0}", _scene_dungenon.info_next));
                scene_info _info = table_scene.singleton.find_info(_scene_dungenon.info_next);
                if (_info != null)
                {
                    go_to_next_dungeon = true;
                    util_dungeon.dungeon_slot_info _slot_info = new util_dungeon.dungeon_slot_info();
                    _slot_info.set_info__scene_info(_info);
                    util_dungeon.request_dungeon_enter_panel(_slot_info);
                }
            }

            // Returns to the world map panel when no next dungeon opens.
            if (!go_to_next_dungeon)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.world_map_new, true);
            }

            // The finish info is reset and marked checked but hidden; the dungeon steps below
            // repeat this.
            mgr_loader.singleton._finish_info.clear();
            mgr_loader.singleton._finish_info._check = true;
            mgr_loader.singleton._finish_info._visible = false;
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_next_scenario)
        {
            mgr_blackboard.singleton._save_pl_info.clear();
            return;
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_pre_dungeon)
        {
            // Mirrors the next-dungeon case, using info_previous.
            bool _exist_previous = false;

            if (_scene_dungenon != null && _scene_dungenon.info_previous > 0)
            {
                scene_info _info = table_scene.singleton.find_info(_scene_dungenon.info_previous);
                if (_info != null)
                {
                    _exist_previous = true;

                    util_dungeon.dungeon_slot_info _slot_info = new util_dungeon.dungeon_slot_info();
                    _slot_info.set_info__scene_info(_info);
                    util_dungeon.request_dungeon_enter_panel(_slot_info);
                }
            }

            if (!_exist_previous)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.world_map_new, true);
            }

            mgr_loader.singleton._finish_info.clear();
            mgr_loader.singleton._finish_info._check = true;
            mgr_loader.singleton._finish_info._visible = false;
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_replay)
        {
            // Replay reopens the dungeon slot that mgr_dungeon_map holds as current.
            if (_scene_dungenon != null)
            {
                util_dungeon.request_dungeon_enter_panel(mgr_dungeon_map.singleton._current_dungeon_slot_info);
            }
            else
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.world_map_new, true);
            }
            mgr_loader.singleton._finish_info.clear();
            mgr_loader.singleton._finish_info._check = true;
            mgr_loader.singleton._finish_info._visible = false;
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_select_dungeon)
        {

        }
        else if (p_quest._e_next_step == e_qt_next_step._e_save_info)
        {
            // Chooses where to go back to: the collection type stays put, avatar information
            // returns to its panel, and otherwise the top stacked panel decides; anything else
            // goes to the lobby.
            mgr_gui.e_ui_panel_type _top = mgr_gui.singleton.get_top_stack_panel_type();
            ui_panel_info info = mgr_blackboard.singleton._save_pl_info;
            // Panel type checks come before the stack checks, so avatar information wins over the
            // top panel.
            if (info._e_type == ui_panel_info.e_type._collection)
            {
            }
            else if (info._e_type == ui_panel_info.e_type._avatar_information)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.avatar_info_final, true);
            }
            else if (_top == mgr_gui.e_ui_panel_type.local_map)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.local_map, true);
            }
            else if (_top == mgr_gui.e_ui_panel_type.episode_map)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.episode_map, true);
            }
            else if (_top == mgr_gui.e_ui_panel_type.every_other_day_dungeon)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.every_other_day_dungeon, true);
            }
            else if (_top == mgr_gui.e_ui_panel_type.arena)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.arena, true);
            }
            else if (_top == mgr_gui.e_ui_panel_type.dungeon_ready)
            {
                mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.dungeon_ready, true);
            }
            else
            {
                mgr_gui.singleton.request_lobby_main();
            }

            // A saved scene is queried here, and the base scene load still follows at the end.
            if (null != mgr_loader.singleton && p_quest._save_scene_info != null)
            {
                mgr_loader.singleton.query_def_scene(p_quest._save_scene_info);
            }
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_adventure)
        {
            // Adventure only resets the finish info and then loads the base scene.
            mgr_loader.singleton._finish_info.clear();
            mgr_loader.singleton._finish_info._check = true;
            mgr_loader.singleton._finish_info._visible = false;
        }
        else if (p_quest._e_next_step == e_qt_next_step._e_reward)
        {

        }
        else if (p_quest._e_next_step == e_qt_next_step._e_scenario_not_remove_pre_process)
        {

        }
        else if (p_quest._e_next_step == e_qt_next_step._e_none_for_result)
        {
            // Same finish-info reset for the result-only step.
            mgr_loader.singleton._finish_info.clear();
            mgr_loader.singleton._finish_info._check = true;
            mgr_loader.singleton._finish_info._visible = false;
        }
        else
        {
            // Any step not listed above goes to the lobby.
            mgr_gui.singleton.request_lobby_main();
        }

        // The saved panel info is cleared before the scene load, so later code no longer sees the
        // battle's mode.
        mgr_blackboard.singleton._save_pl_info.clear();

        // main load.
        if (null != mgr_loader.singleton)
        {
            // The base scene loads with query_def_scene as its callback.
            mgr_loader.singleton.request_next_scene(mgr_loader.singleton._base_scene, mgr_loader.singleton.query_def_scene);
        }
    }

    /// <summary>
    /// Resets the battle presentation at the end of a quest: normal time, no fov calculation, no
    /// running skills, no selection, the team waiting, the active quest flagged for removal and the
    /// HUDs hidden.
    /// </summary>
    public void request_clear_quest()
    {
        // A slowed or paused time scale would otherwise carry over into the menus.
        Time.timeScale = 1;

        mgr_blackboard.singleton.set_calc_fov(false);
        mgr_blackboard.singleton.force_finish_pd_skill();

        mgr_input.singleton.reset_selected();
        // The player's team drops into the waiting AI state.
        obj_control _team = mgr_obj.singleton.get_self_control();
        if (null != _team)
        {
            _team.change_state_ai(StateID.ai_waiting);
        }

        // The quest is only flagged here; the caller destroys it.
        obj_quest _act = mgr_quest.singleton.get_active();
        if (null != _act)
        {
            UnityEngine.Debug.Log(string.Format("ok_quit_process -------------> next {0} ", _act.name));

            _act._b_remove = true;
        }

        // Both the normal HUD and the boss HUD are hidden.
        mgr_gui.singleton.disappear_hud();
        mgr_gui.singleton.disappear_hud_boss();
    }

    /// <summary>
    /// Applies rim alpha to each tracked character and to the player's active team.
    /// </summary>
    public void set_rim_alpha(float p_val)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                con.set_rim_alpha(p_val);
            }
        }

        // The player's team is not in _mdic_obj, so it is handled separately.
        obj_control _z_self = mgr_obj.singleton.get_self_control();
        if (_z_self != null)
        {
            obj_avatar_team team = _z_self.get_active_avatar_team();
            if (team != null)
            {
                team.set_rim_alpha(p_val);
            }
        }
    }

    /// <summary>
    /// Restores the rim color on the same set of characters as set_rim_alpha.
    /// </summary>
    public void return_rim_color()
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                con.return_rim_color();
            }
        }

        obj_control _z_self = mgr_obj.singleton.get_self_control();
        if (_z_self != null)
        {
            obj_avatar_team team = _z_self.get_active_avatar_team();
            if (team != null)
            {
                team.return_rim_color();
            }
        }
    }

    /// <summary>
    /// Sets one rim color on each tracked character and on the player's active team.
    /// </summary>
    public void set_rim_color(Color p_val)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                con.set_rim_color(p_val);
            }
        }

        obj_control _z_self = mgr_obj.singleton.get_self_control();
        if (_z_self != null)
        {
            obj_avatar_team team = _z_self.get_active_avatar_team();
            if (team != null)
            {
                team.set_rim_color(p_val);
            }
        }
    }

    /// <summary>
    /// Sets the boss hp to 0 through set_boss_hp, which kills the boss only in the hidden panel
    /// type.
    /// </summary>
    public void request_hidden_dungeon_finish()
    {
        set_boss_hp(0);
    }

    /// <summary>
    /// This overload takes no arguments and only moves the active quest to qt_complete; it sends
    /// nothing.
    /// </summary>
    public void request_hidden_dungeon_end()
    {
        if (_active_quest == null)
            return;

        _active_quest.change_state(StateID.qt_complete);
    }

    /// <summary>
    /// Reply to the scenario quest start: success builds the quest through request_quest_next_seq,
    /// failure shows a stamina or generic message and returns to the lobby.
    /// </summary>
    public void on_quest_start_req__scenario(object[] p_parameters)
    {
        if (mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        bool _create = true;
        // Index 0 is the success flag; on failure index 1 must hold the error string.
        bool _success = (bool)p_parameters[0];
        if (false == _success)
        {
            log_reporter.ReportWarning_server_res("on_quest_start_req. faild.");
            _create = false;
        }
        if (_create)
        {
            singleton.request_quest_next_seq();
        }
        else
        {
            string _err = (string)p_parameters[1];
            // string.Compare returns 0 only when the error text equals this key.
            if (0 == string.Compare(_err, "not_enough_stamina"))
            {
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "not enough stamina", e_ui_msg._e_ok, null, null, null);
            }
            else
            {
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, get_coding_string.common.msg_failed_to_start_scenario_quest(), e_ui_msg._e_ok, null, null, null);
            }

            // Any failure sends the player back to the lobby.
            mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.lobby, true);
        }
    }
    /// <summary>
    /// Starts the quest recorded in _scenario_quest_id; the reply goes to
    /// on_quest_start_req__scenario.
    /// </summary>
    void request_start_scenario_quest()
    {
        FenteRio.web.singleton.request_quest_start(_scenario_quest_id, on_quest_start_req__scenario);
    }

    /// <summary>
    /// Polled by mgr_gui until the end reply of the retry arrives.
    /// </summary>
    public bool send_and_wait_server_response__quest_end__check_get_server_response__scenario_retry()
    {
        return _get_response__on_quest_end_req__scenario_retry;
    }

    /// <summary>
    /// Reports the scenario quest as failed together with the current team's db ids; the reply goes
    /// to on_quest_end_req__scenario_retry.
    /// </summary>
    public void send_and_wait_server_response__quest_end__send_packet__scenario_retry(object[] p_parameters)
    {
        int _id = (int)p_parameters[0];

        List<string> _lst = util_avatar.get_current_dungeon_team_avatar_db_id_list();

        FenteRio.web.on_req__callback o_on_quest_end_req__scenario_retry = new FenteRio.web.on_req__callback(on_quest_end_req__scenario_retry);
        // The id was boxed as int in request_end_scenario_quest_retry and is sent as uint.
        FenteRio.web.singleton.send_quest_end_req((uint)_id, FenteRio.e_quest_end_type.e_fail, o_on_quest_end_req__scenario_retry, _lst);
    }

    /// <summary>
    /// Marks the reply as received, closes the popup, and either starts the scenario quest again or
    /// shows a failure and returns to the lobby.
    /// </summary>
    public void on_quest_end_req__scenario_retry(object[] p_parameters)
    {
        // Set first so that mgr_gui's wait loop stops even on failure.
        _get_response__on_quest_end_req__scenario_retry = true;

        if (mgr_gui.singleton.get_server_response_wait_popup_created())
            mgr_gui.singleton.request_finish_server_response_wait_popup();

        bool _create = true;
        bool _success = (bool)p_parameters[0];
        if (false == _success)
        {
            log_reporter.ReportWarning_server_res("on_quest_end_req. faild.");
            _create = false;
        }
        // Success goes on to request_start_scenario_quest, whose reply builds the quest.
        if (_create)
        {
            request_start_scenario_quest();
        }
        else
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, get_coding_string.common.msg_failed_to_start_scenario_quest(), e_ui_msg._e_ok, null, null, null);
            mgr_gui.singleton.move_to_prev_ui_in_hierarchy(mgr_gui.e_ui_panel_type.lobby, true);
        }
    }

    /// <summary>
    /// Retries a scenario: stores its quest id, reports the current run as failed and then starts
    /// it again. The chain is end request, end reply, start request, start reply and
    /// request_quest_next_seq, which online builds _scenario_quest_id.
    /// </summary>
    public void request_end_scenario_quest_retry(scene_info p_scene_info)
    {
        // Must be stored before the chain starts, because the start request and
        // request_quest_next_seq both read it.
        _scenario_quest_id = p_scene_info.info_quest_id;
        int _quest_id = p_scene_info.info_quest_id;
        object[] _list = { _quest_id };

        mgr_gui.send_and_wait_server_response__send_packet send_packet = send_and_wait_server_response__quest_end__send_packet__scenario_retry;
        mgr_gui.send_and_wait_server_response__check_get_server_response check_get_server_response = send_and_wait_server_response__quest_end__check_get_server_response__scenario_retry;
        FenteRio.web.on_req__callback finish_popup_request = new FenteRio.web.on_req__callback(on_quest_end_req__scenario_retry);

        mgr_gui.singleton.send_and_wait_server_response(
            out _get_response__on_quest_end_req__scenario_retry, //out
            send_packet, //in
            _list, //in
            check_get_server_response, //in
            finish_popup_request //in
        );
    }

    /// <summary>
    /// True only for a repeat-category quest whose table id is in the server's completed list; a
    /// null scene, a missing table entry, missing quest info or any other category gives false.
    /// </summary>
    public static bool is_complete_quest(scene_info p_scene_info)
    {
        bool b_complete = false;

        // A null scene returns false without logging.
        if (p_scene_info != null)
        {
            int quest_id = p_scene_info.info_quest_id;
            info_quest info_tbl_quest = table_quest.singleton.find_quest(quest_id);
            if (info_tbl_quest == null)
            {
                log_reporter.ReportError(string.Format("There is no info quest in table. id = {0}.", quest_id));
                return false;
            }

            FenteRio.quest_info _quest_info = FenteRio.web.singleton._user_info.get_quest_info();

            if (_quest_info == null)
            {
                log_reporter.ReportError("quest info is null.");
                return false;
            }

            // Only the repeat category is checked; every other category stays false.
            ZENVOVIA.e_quest_type qt_type = p_scene_info.info_large_category;

            switch (qt_type)
            {
                case ZENVOVIA.e_quest_type.REPEAT_QUEST:
                    // The completed list holds unsigned ids, so the table id is cast before the
                    // lookup.
                    if(_quest_info._completed_idx_list.Contains((uint)info_tbl_quest.info_id) )
                        b_complete = true;
                    break;
            }
        }
        return b_complete;
    }

    /// <summary>
    /// Drop items are asked to disappear through their own component, other effects are destroyed,
    /// and the list is then emptied.
    /// </summary>
    public void clear_all_drop_item_eff()
    {
        foreach (GameObject eff in _lst_drop_eff)
        {
            // Destroyed entries compare equal to null in Unity and are skipped.
            if (eff != null)
            {
                obj_drop_item drop_item = eff.GetComponent<obj_drop_item>();
                if (drop_item != null)
                {
                    drop_item.request_force_disappear();
                }
                else
                {
                    GameObject.DestroyObject(eff);
                }
            }
        }
        _lst_drop_eff.Clear();
    }


    /// <summary>
    /// Unity calls this when gizmos are drawn; it polls the request flag that wipes the completed
    /// instant tutorial list.
    /// </summary>
    private void OnDrawGizmos()
    {
        process_explain_qt();
    }

    public void pack_crusader_data(obj_avatar_team p_team, FenteRio.user_info p_user_info)
    {
        // p_team becomes the crusader enemy team. The data is rebuilt only from members that are
        // alive and have server data, so _b_dead is always false.
        _team_enemy_crusader = p_team;

        _lst_team_data.Clear();

        // Stored as index 0, which get_qt_team_data(0) returns to the crusader end requests.
        qt_team_data _team = new qt_team_data();
        _team._index = 0;

        for (int i = 0; i < 5; ++i)
        {
            obj_container _con = p_team.get_avatar_container_from_team_slot(i);
            if (null == _con)
                continue;

            // no dead.
            if (_con.is_dead())
                continue;

            FenteRio.st_avatar _avatar = _con.get_st_avatar_in_user_info();
            if (null == _avatar)
                continue;

            qt_char_data _char_data = pack_char_data(_avatar, p_user_info, i);
            _char_data._b_crusader = true;

            // The carried hp, max hp and cost come from the container's crusader fields, not from
            // the avatar's base stats.
            _char_data._hp_max = _con._crusader_max_hp;
            _char_data._hp = _con._crusader_hp;
            _char_data._cost = _con._crusader_cost;

            _char_data._b_dead = _con.is_dead();

            _team._lst_team.Add(_char_data);
        }

        _lst_team_data.Add(_team);
    }

    // A team member from a server avatar: its character, weapon and slot.
    qt_char_data pack_char_data(FenteRio.st_avatar _avatar, FenteRio.user_info p_user_info, int p_slot)
    {
        qt_char_data _char_data = new qt_char_data();
        _char_data._char.clear();
        _char_data._char.copy(_avatar);
        _char_data._char.set_info((int)_avatar._index);

        _char_data._avatar = _avatar;
        _char_data._dbid = (string)_avatar._id;
        _char_data._user_info = p_user_info;
        _char_data._slot = p_slot;

        // A weapon is only built when the server avatar has equipment with a weapon item, and it
        // gets a fresh item id from the inventory generator.
        if (null != _avatar._st_equips
            && null != _avatar._st_equips._weapon_st_item)
        {
            // Each call takes a new id, so packing the same avatar twice gives two different
            // weapon ids.
            _char_data._weapon._id = mgr_inven.singleton._gen_id_item.get_id();
            _char_data._weapon.set_item_table_id((int)_avatar._st_equips._weapon_st_item._index);
            _char_data._weapon.set_st_item(_avatar._st_equips._weapon_st_item);
        }

        // The avatar's resource joins the preload list only if it is not already listed.
        if (is_exist_load_data(_char_data._char._id_avatar) == false)
        {
            pre_load_info _info = new pre_load_info();
            _info.info_res = _char_data._char._id_avatar;
            add_pre_load_info(_info);
        }
        return _char_data;
    }

    // The party's avatars (an empty slot has none) are the team's members.
    void pack_party_team(qt_team_data p_team, FenteRio.user_info p_user_info, FenteRio.st_party p_party)
    {
        // The slot is the index in the party array, so an empty entry leaves a gap; for example a
        // party of avatar, empty, avatar yields members in slots 0 and 2.
        for (int i = 0; i < p_party._array.Count; ++i)
        {
            // Entries the user info cannot resolve are treated as empty slots.
            FenteRio.st_avatar _avatar = p_user_info.get_st_avatar(p_party._array[i]);
            if (null != _avatar)
                p_team._lst_team.Add(pack_char_data(_avatar, p_user_info, i));
        }
    }

    /// <summary>
    /// Clears the crusader enemy team, which returns request_move and check_dead to their normal
    /// handling.
    /// </summary>
    public void return_crusader()
    {
        _team_enemy_crusader = null;
    }

    // 신군 매칭: the current opponent's avatars are the enemy team, with the hp and cost carried
    // from earlier fights, and the crusader quest starts against them.
    public void query_crusader_matching(FenteRio.st_crusader p_st_crusader)
    {
        FenteRio.user_info _opponent = p_st_crusader.current_matching_user_info();
        // Without an opponent or an avatar list nothing is built and no quest starts.
        if (null == _opponent || null == _opponent._st_avatar_list)
            return;

        // One server data object is shared by all of the opponent's avatars.
        util_server_data_avatar _server_data = new util_server_data_avatar();
        _server_data.set_data__user_info(_opponent);

        List<obj_container> _lst_con = new List<obj_container>();
        foreach (FenteRio.st_avatar _st_avatar in _opponent._st_avatar_list)
        {
            // Created under mgr_obj's enemy root; avatars that fail to create are skipped.
            obj_container _con = mgr_obj.singleton.create_char(_st_avatar._info_avatar.info_id, mgr_obj.singleton._root_enemy);
            if (null == _con)
                continue;

            _con.set_st_avatar_in_user_info(_st_avatar);
            _con.set_avatar_server_data(_server_data);
            _lst_con.Add(_con);
        }

        // The team is built from the created containers, then given the stored hp and cost through
        // build_crusader.
        obj_avatar_team _team = new obj_avatar_team(Constant.Logic._team_index__crusader_enemy_team);
        _team.register_avatar_container_from_list(_lst_con);
        _team.build_crusader(p_st_crusader._st_avatar_status_dic);

        // Packing must run before the quest is requested, because the quest's crusader info reads
        // the packed team data.
        pack_crusader_data(_team, _opponent);

        // The quest is built by id without the qt_start change; build_external_info_for_crusader
        // then adds the crusader setup.
        obj_quest _z_quest = request_quest_by_id(Constant.Logic._quest_index__crusader_1);
        if (null != _z_quest)
        {
            _z_quest.build_external_info_for_crusader();
        }
    }

    /// <summary>
    /// Hides the processing message, then offers to continue: with a panel, its yes and no buttons
    /// call methods on the pending condition by name. Without a panel the condition is marked
    /// continued and dropped.
    /// </summary>
    public void apply_hd_die()
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        if (null == _condi_evt_hidden)
            return;

        // The panel also gets the pending condition and quest, then starts.
        ui_panel_continue _panel = mgr_gui.singleton.request_pl_continue();
        if (null != _panel)
        {
            _panel.set_cb_yes(_condi_evt_hidden, "on_ok_continue");
            _panel.set_cb_no(_condi_evt_hidden, "on_cancel_continue");
            _panel.set_self_destroy(20.0f);
            _panel._condi_evt_hidden = _condi_evt_hidden;
            _panel._o_qt_evt_hidden = _o_qt_evt_hidden;
            _panel.start_panel();
        }
        else
        {
            // Without a panel there is no choice, so the condition is released as continued.
            _condi_evt_hidden._cpl_continue = true;
            _condi_evt_hidden = null;
        }
    }

    /// <summary>
    /// Hides the processing message and releases the pending condition as continued.
    /// </summary>
    public void fail_hd_die()
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        if (null == _condi_evt_hidden)
            return;

        _condi_evt_hidden._cpl_continue = true;
        _condi_evt_hidden = null;
    }

    /// <summary>
    /// Completes the continue play on the pending condition and drops it.
    /// </summary>
    public void apply_hd_continue()
    {
        if (null == _condi_evt_hidden)
            return;

        // complete_continue_play runs before the reference is cleared.
        _condi_evt_hidden.complete_continue_play();
        _condi_evt_hidden = null;
    }

    /// <summary>
    /// Releases the pending condition as continued without completing it.
    /// </summary>
    public void fail_hd_continue()
    {
        if (null == _condi_evt_hidden)
            return;

        _condi_evt_hidden._cpl_continue = true;
        _condi_evt_hidden = null;
    }

    /// <summary>
    /// Runs every frame; while a quest waits, process_init is polled, and once it returns true the
    /// processing message is hidden and the quest starts exactly once.
    /// </summary>
    public void process_init_quest()
    {
        if (null == _init_quest)
            return;

        // A false result leaves _init_quest set, so the next frame tries again.
        if (_init_quest.process_init())
        {
            mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);
            _init_quest.change_state(StateID.qt_start);
            _init_quest = null;
        }
    }

    /// <summary>
    /// Instantiates the quest prefab for a resource id after resetting per-quest camera and hitter
    /// state; non-tutorial quests also notify the ad plugin and join _lst_pool. It returns null for
    /// an unknown resource id or a prefab without obj_quest.
    /// </summary>
    public obj_quest create_quest(int p_res)
    {
        // The skill camera is switched off before a new quest begins.
        db_scene _db_cam = mgr_loader.singleton._db_scene;
        if (null != _db_cam)
        {
            _db_cam._b_skill_cam = false;
        }

        // The last hitter from the previous quest is forgotten.
        singleton._con_last_hitter = null;

        dh_camera _dh_cam = mgr_loader.singleton._dh_cam;
        if (null != _dh_cam)
        {
            _dh_cam._orbit_cam._b_block = false;
            _dh_cam._orbit_cam._b_processing_shake = false;
        }

        // The quest end lock is re-armed for the new quest.
        _lock_quest_end = false;

        data_resource _info = table_resource.singleton.find_info(p_res);
        if (null == _info)
        {
            return null;
        }

        // The prefab is loaded from its bundle and spawned at the origin.
        GameObject obj = Instantiate(mgr_resource.singleton.Load(_info._bundle_name, _info._name), Vector3.zero, Quaternion.identity) as GameObject;

        // Parented under _root when one is set.
        if (null != _root)
        {
            obj.transform.parent = _root.transform;
        }

        if (null == obj)
        {
            return null;
        }
        obj_quest qt = obj.GetComponent<obj_quest>();
        // A prefab without obj_quest returns null while its instance stays in the scene.
        if (null != qt)
        {
            // Tutorial quests are not pooled, so calc_perform never reaches them.
            if (qt._b_tut_quest == false)
            {
                if (null != mgr_ad_plugin.singleton)
                {
                    mgr_ad_plugin.singleton.stage_open();
                }
                _lst_pool.Add(qt);
            }
        }
        return qt;
    }

    // The trigger reports each entry to its condition (qt_condi.query_enter).
    public qt_trigger create_qt_trigger(int p_res, int spawn, int p_idx, qt_condi p_condi)
    {
        // Instantiates the trigger prefab, places it at spawn point p_idx of group spawn, drops it
        // to the ground, and wires it to p_condi when both the trigger and the condition exist.
        data_resource _info = table_resource.singleton.find_info(p_res);
        if (null == _info)
        {
            return null;
        }

        GameObject obj = Instantiate(mgr_resource.singleton.Load(_info._bundle_name, _info._name), Vector3.zero, Quaternion.identity) as GameObject;

        if (null == obj)
        {
            return null;
        }

        if (null != mgr_loader.singleton)
        {
            db_scene _db = mgr_loader.singleton._db_scene;
            if (null != _db)
            {
                // The spawn point must exist once a scene db is present, since its transform is
                // read directly.
                Transform _trf = _db.get_spawn_pos(spawn, p_idx);
                obj.transform.position = _trf.position;
                obj.transform.rotation = _trf.rotation;
                // A ray is cast straight down from the spawn point; on a hit the trigger moves to
                // the ground point, using _v_position as scratch.
                Ray _ray = new Ray(obj.transform.position, Vector3.down);
                if (null != mgr_input.singleton)
                {
                    if (mgr_input.singleton.raycast_ground(_ray, ref _v_position))
                    {
                        obj.transform.position = _v_position;
                    }
                }
            }
        }
        qt_trigger _tri = obj.GetComponent<qt_trigger>();
        // Without a condition the trigger is returned unwired.
        if (null != _tri && null != p_condi)
        {
            _tri._condi = p_condi;
            _tri._query = new query_enter(p_condi.query_enter);
        }
        return _tri;
    }

    /// <summary>
    /// Same placement as create_qt_trigger, but without wiring to a condition.
    /// </summary>
    public qt_trigger_dir create_qt_trigger_dir(int p_res, int spawn, int p_idx)
    {
        data_resource _info = table_resource.singleton.find_info(p_res);
        if (null == _info)
        {
            return null;
        }

        GameObject obj = Instantiate(mgr_resource.singleton.Load(_info._bundle_name, _info._name), Vector3.zero, Quaternion.identity) as GameObject;

        if (null == obj)
        {
            return null;
        }

        if (null != mgr_loader.singleton)
        {
            db_scene _db = mgr_loader.singleton._db_scene;
            if (null != _db)
            {
                Transform _trf = _db.get_spawn_pos(spawn, p_idx);
                obj.transform.position = _trf.position;
                obj.transform.rotation = _trf.rotation;
                Ray _ray = new Ray(obj.transform.position, Vector3.down);
                if (null != mgr_input.singleton)
                {
                    if (mgr_input.singleton.raycast_ground(_ray, ref _v_position))
                    {
                        obj.transform.position = _v_position;
                    }
                }
            }
        }
        return obj.GetComponent<qt_trigger_dir>();
    }

    /// <summary>
    /// Spawns an enemy from the enemy table: builds the container from its avatar id, copies the
    /// table data, places it at its spawn point, tracks it, starts loading and gives it a weapon,
    /// base skills and buffs. It returns null for an unknown enemy or a failed container.
    /// </summary>
    public obj_container create_char(int p_char, e_friendship p_e_friend, int spawn, int p_idx, GameObject p_parent)
    {
        obj_container _container = null;

        // p_char is an enemy table id, not an avatar id.
        info_enemy _data = table_enemy.singleton.find_enemy(p_char);
        if (null == _data)
        {
            return null;
        }

        // Parented to the scene db object when one exists.
        db_scene _db = mgr_loader.singleton._db_scene;
        if (null != _db)
        {
            _container = mgr_obj.singleton.create_char_enemy(_data.info_avatar_id, _db.gameObject);
        }
        else
        {
            _container = mgr_obj.singleton.create_char_enemy(_data.info_avatar_id, null);
        }

        if (null == _container)
        {
            return null;
        }

        _container._char.copy(_data);

        if (null != mgr_loader.singleton)
        {
            db_scene _db_scene = mgr_loader.singleton._db_scene;
            if (null != _db_scene)
            {
                Transform _trf = _db_scene.get_spawn_pos(spawn, p_idx); //container._w_respawn
                if (null == _trf)
                {
                    // A missing spawn point is only logged; set_tf then receives null.
                    UnityEngine.Debug.Log(string.Format("create_char ---> spawn {0}, {1}", spawn, p_idx));
                }
                _container.set_tf(_trf);
                // request_move and request_move_path later read this value back as the spawn and
                // team slot.
                _container.set_enemy_some_info(p_idx);
                _container.set_respawn_info(spawn, p_idx);
            }
        }

        if (null != _container)
        {
            _container._char.set_info(_data.info_avatar_id);
            _container.set_friend(p_e_friend);
            _container.view_hud_char_info(true);
            // Keyed by avatar id, so several enemies sharing an avatar share one key.
            _mdic_obj.Add(_data.info_avatar_id, _container);

            // The avatar loads as a coroutine on this manager, so it finishes after this method
            // has returned.
            StartCoroutine(_container.load_avatar());

            // A weapon set in the character data becomes a new storage item with a fresh id.
            info_item _item = _container._char.get_weapon();
            if (_item != null)
            {
                storage_item _st = new storage_item();
                _st._id = mgr_inven.singleton._gen_id_item.get_id();
                _st.set_item_table_id(_item.info_id);

                char_item _ch_item = new char_item();
                _ch_item.set_info(_st);
                _container.change_weapon(_ch_item);
            }

            // Enemies from the table get skills through the storage-based variant; the
            // avatar-based creators below use add_all_base_skill.
            _container.add_all_base_skill_by_storage();
            _container.rebuild_buff();

            // Registered on the blackboard so that it takes part in battle.
            mgr_blackboard.singleton.add_container(_container);
        }
        return _container;
    }

    /// <summary>
    /// Like create_char but from an avatar id, without copying enemy table data; skills come from
    /// add_all_base_skill.
    /// </summary>
    public obj_container create_char_by_avatar(int p_avatar_id, e_friendship p_e_friend, int spawn, int p_idx, GameObject p_parent)
    {
        obj_container _container = null;



        db_scene _db = mgr_loader.singleton._db_scene;
        if (null != _db)
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, _db.gameObject);
        }
        else
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, null);
        }

        if (null != mgr_loader.singleton)
        {
            db_scene _db_scene = mgr_loader.singleton._db_scene;
            if (null != _db_scene)
            {
                Transform _trf = _db_scene.get_spawn_pos(spawn, p_idx); //container._w_respawn
                _container.set_tf(_trf);
                _container.set_enemy_some_info(p_idx);
                _container.set_respawn_info(spawn, p_idx);
            }
        }

        if (null != _container)
        {
            _container._char.set_info(p_avatar_id);
            _container.set_friend(p_e_friend);
            _container.view_hud_char_info(true);
            _mdic_obj.Add(p_avatar_id, _container);

            StartCoroutine(_container.load_avatar());

            info_item _item = _container._char.get_weapon();
            if (_item != null)
            {
                storage_item _st = new storage_item();
                _st._id = mgr_inven.singleton._gen_id_item.get_id();
                _st.set_item_table_id(_item.info_id);

                char_item _ch_item = new char_item();
                _ch_item.set_info(_st);
                _container.change_weapon(_ch_item);
            }

            _container.add_all_base_skill();
            _container.rebuild_buff();

            mgr_blackboard.singleton.add_container(_container);
        }
        return _container;
    }

    /// <summary>
    /// Builds the main display character: like create_char_by_avatar but with main defaults and no
    /// HUD, and it is not added to the blackboard.
    /// </summary>
    public obj_container create_char_by_avatar_main(int p_avatar_id, e_friendship p_e_friend, int spawn, int p_idx, GameObject p_parent)
    {
        obj_container _container = null;

        db_scene _db = mgr_loader.singleton._db_scene;
        if (null != _db)
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, _db.gameObject);
        }
        else
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, null);
        }

        if (null != mgr_loader.singleton)
        {
            db_scene _db_scene = mgr_loader.singleton._db_scene;
            if (null != _db_scene)
            {
                Transform _trf = _db_scene.get_spawn_pos(spawn, p_idx); //container._w_respawn
                _container.set_tf(_trf);
                _container.set_enemy_some_info(p_idx);
                _container.set_respawn_info(spawn, p_idx);
            }
        }

        if (null != _container)
        {
            _container._char.set_info(p_avatar_id);
            _container.set_friend(p_e_friend);
            // Main defaults are set before the HUD is turned off.
            _container.set_main_default();
            _container.view_hud_char_info(false);
            _mdic_obj.Add(p_avatar_id, _container);

            StartCoroutine(_container.load_avatar());

            info_item _item = _container._char.get_weapon();
            if (_item != null)
            {
                storage_item _st = new storage_item();
                _st._id = mgr_inven.singleton._gen_id_item.get_id();
                _st.set_item_table_id(_item.info_id);

                char_item _new_item = new char_item();
                _new_item.set_info(_st);
                _container.change_weapon(_new_item);
            }

            _container.add_all_base_skill();
            _container.rebuild_buff();
        }
        return _container;
    }

    /// <summary>
    /// Builds a character from packed team data, with server avatar data, weapon, level, skills,
    /// buffs and scale, and tracks it. It does not start loading and does not join the blackboard;
    /// request_fellowship_char starts the load.
    /// </summary>
    public obj_container create_char_by_qt_char_data(qt_char_data p_data, e_friendship p_e_friend, GameObject p_parent)
    {
        // An avatar id of 0 or below is treated as an empty slot.
        if (p_data._char._id_avatar <= 0)
        {
            return null;
        }

        info_avatar _info = p_data._char.get_data();
        if (_info == null)
        {
            return null;
        }

        obj_container _container = null;

        // Created from the avatar's container resource under p_parent.
        _container = mgr_obj.singleton.create_object(_info.info_res_container, Vector3.zero, Quaternion.identity, p_parent);

        if (null == _container)
        {
            return null;
        }

        _container._char.copy(p_data._char);
        _container._char.set_info(p_data._char._id_avatar);
        // The container enters the waiting AI state once its load finishes.
        _container.set_load_next_ai_state(StateID.ai_waiting);

        // The server data is built from the packed user info and attached with the server avatar.
        util_server_data_avatar _a = new util_server_data_avatar();
        _a.set_data__user_info(p_data._user_info);
        _container.set_avatar_server_data(_a);
        _container.set_st_avatar_in_user_info(p_data._avatar);

        // Both the crusader and personal siege flags set the same server avatar again.
        if (p_data._b_crusader)
        {
            _container.set_st_avatar_in_user_info(p_data._avatar);
        }
        else if (p_data._b_personal_siege)
        {
            _container.set_st_avatar_in_user_info(p_data._avatar);
        }

        // A weapon is only equipped when the packed weapon has table data.
        info_item _item = p_data._weapon.get_data();
        if (_item != null)
        {
            char_item _new_item = new char_item();
            _new_item.set_info(p_data._weapon);
            _new_item.set_st_item(p_data._weapon.get_st_item());
            _container.change_weapon(_new_item);
        }

        _container.set_friend(p_e_friend);
        _container.view_hud_char_info(true);
        // The level is worked out from the stored exp before skills and buffs are built.
        _container.calc_level_by_storage_exp();
        _container.add_all_base_skill();
        _container.rebuild_buff();
        _container.set_scale_add(p_data._scale);

        // Tracked by avatar id, so clear_all_avatar and remove_char can find it.
        _mdic_obj.Add(p_data._char._id_avatar, _container);

        return _container;
    }

    /// <summary>
    /// Send delegate for the rvr matching request; the reply goes to on_rvr_matching_rep_req.
    /// </summary>
    public void send_and_wait_server_response__rvr_matching_rep__send_packet(object[] p_parameters)
    {
        FenteRio.web.on_req__callback o_on_rvr_matching_rep_req = new FenteRio.web.on_req__callback(on_rvr_matching_rep_req);
        FenteRio.web.singleton.send_rvr_matching_req(o_on_rvr_matching_rep_req);
    }

    /// <summary>
    /// Polled by mgr_gui until the matching reply arrives.
    /// </summary>
    public bool send_and_wait_server_response__rvr_matching_rep__check_get_server_response()
    {
        return _get_response__on_rvr_matching_rep_req;
    }

    /// <summary>
    /// Matching reply: marks it received and closes the popup; failure shows a no-target message,
    /// while success stores the matched users and asks the server to start the rvr quest.
    /// </summary>
    public void on_rvr_matching_rep_req(object[] p_parameters)
    {
        _get_response__on_rvr_matching_rep_req = true;

        if (mgr_gui.singleton.get_server_response_wait_popup_created())
            mgr_gui.singleton.request_finish_server_response_wait_popup();

        // Index 0 is the success flag; on success index 1 holds the list of matched users.
        bool _success = (bool)p_parameters[0];
        if (_success == false)
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, temp_string_table.attack_village._err_cant_find_target, e_ui_msg._e_ok, null, null, null);
            mgr_gui.singleton.request_messge_box_deprecated();
            return;
        }

        // Kept until the start reply, which hands each user to _query_matching.
        _rvr_user_info_list = (List<FenteRio.user_info>)p_parameters[1];

        // The rvr quest index comes from Constant.Logic.
        int _quest_index = Constant.Logic._rvr_quest_index;
        FenteRio.web.singleton.request_quest_start(_quest_index, on_quest_start_req_rvr);
    }

    /// <summary>
    /// Start reply for rvr: on success it loads any unloaded avatars of the player's active team
    /// and calls _query_matching once per matched user.
    /// </summary>
    public void on_quest_start_req_rvr(object[] p_parameters)
    {
        if (mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        bool _create = true;
        bool _success = (bool)p_parameters[0];
        if (false == _success)
        {
            log_reporter.ReportWarning_server_res("on_quest_start_req_rvr. faild.");
            _create = false;
        }

        // A missing matched-user list also counts as a failure.
        if (_create && null == _rvr_user_info_list)
        {
            log_reporter.ReportError("on_quest_start_req_rvr() : rvr user info list is null");
            _create = false;
        }

        // Loading the player's team comes before any matched user is handled.
        if (_create)
        {
            obj_control team = mgr_obj.singleton.get_self_control();
            if (null != team)
            {
                team.load_unloaded_avatar_in_active_team();
            }
            else
            {
                log_reporter.ReportError("on_quest_start_req_rvr() : null == _z_self");
                _create = false;
            }
        }

        // With several matched users, each call runs the chosen matching handler again.
        if (_create)
        {
            foreach (FenteRio.user_info _user in _rvr_user_info_list)
            {
                if (null != singleton._query_matching)
                {
                    singleton._query_matching(_user);
                }
            }
        }
        else
        {
            mgr_gui.singleton.request_messge_box_deprecated();
        }
    }

    /// <summary>
    /// Prepares a siege match: forgets the earlier match, empties the preload list and routes the
    /// matching reply to query_siege_matching.
    /// </summary>
    public void request_siege_matching()
    {
        _rvr_user_info_list = null;
        clear_pre_load_info();

        // The next on_quest_start_req_rvr calls query_siege_matching for each user.
        _query_matching = new query_matching(query_siege_matching);
    }

    // 성 공격~
    public void query_siege_matching(FenteRio.user_info p_user_info)
    {
        // Builds siege teams for one defender: with no deploy list, teams come from the table
        // enemy groups through pack_team_data; otherwise each deploy gets a slot through
        // pack_team_data_net.
        _lst_team_data.Clear();
        _siege_defend_user = p_user_info;
        // An empty deploy list takes the table enemy groups in _lst_siege_enemy.
        if (p_user_info._st_rvr._def_st_rvr_team_deploy_list.Count == 0)
        {
            StartCoroutine("pack_team_data");
        }
        else
        {
            // Placeholders come first so that deploy positions can be written by index; with the
            // default of 7, positions 0 to 6 are valid.
            for (int i = 0; i < _max_siege_team; ++i)
            {
                _lst_team_data.Add(null);
            }

            StartCoroutine(pack_team_data_net(p_user_info));
        }
    }

    /// <summary>
    /// Places an empty team at each deploy position whose team matches one of the defender's
    /// parties, then builds the siege quest and hands it to process_init_quest. Everything runs
    /// before the single yield, so the work happens in the first step.
    /// </summary>
    public IEnumerator pack_team_data_net(FenteRio.user_info p_user_info)
    {
        bool _b_search = false;
        FenteRio.st_party _z_party = null;

        // Each deploy position must be below the number of placeholders, or the indexed write
        // throws.
        foreach(FenteRio.st_rvr_team_deploy _z_rvr_team_deploy in p_user_info._st_rvr._def_st_rvr_team_deploy_list)
        {
            // 팀데이타.
            foreach (FenteRio.st_party item in p_user_info._st_player._st_party_list)
            {
                if (item._team == _z_rvr_team_deploy._team)
                {
                    _z_party = item;
                    _b_search = true;
                    break;
                }
            }

            if (_b_search == false)
                continue;

            qt_team_data _team = new qt_team_data();
            // The team index equals its deploy position.
            _team._index = (int)_z_rvr_team_deploy._pos;
            _lst_team_data[(int)_z_rvr_team_deploy._pos] = _team;
        }
        UnityEngine.Debug.Log(string.Format("end---------------->pack_team_data_net"));

        // Siege always uses quest id 800001.
        obj_quest _z_quest = singleton.request_quest_by_id(800001);
        if (null != _z_quest)
        {
            _z_quest.build_external_info_for_siege();
            // process_init_quest starts the quest once its init completes.
            _init_quest = _z_quest;
        }
        // The only yield comes after all the work.
        yield return 0;
    }

    // 팀데이터 생성.
    public IEnumerator pack_team_data()
    {
        //_lst_siege_enemy : enemy_group 이다.
        foreach (int _el_package in _lst_siege_enemy)
        {
            // Builds one team per enemy group in _lst_siege_enemy, one group per frame: members go
            // into slots 0 to 4, and a tower into slot 5 when _enemy_tower is set. It then adds
            // the target tower, hides the processing message and starts the siege quest.
            _lst_enemy_package.Clear();

            // Groups with no package entries are skipped.
            List<info_enemy_package> _z_lst_package = table_enemy.singleton.get_lst_package(_el_package);
            if (_z_lst_package.Count <= 0) continue;

            qt_team_data _z_team = new qt_team_data();
            int _z_slot = 0;

            foreach (info_enemy_package _info_package in _z_lst_package)
            {
                info_enemy _info_enemy = table_enemy.singleton.find_enemy(_info_package.info_enemy_id);
                if (_info_enemy == null) continue;


                qt_char_data _z_ch = new qt_char_data();
                _z_ch._char.clear();
                _z_ch._char.copy(_info_enemy);
                _z_ch._weapon._id = mgr_inven.singleton._gen_id_item.get_id();
                _z_ch._weapon.set_item_table_id(_z_ch._char._weapon);
                _z_ch._slot = _z_slot;

                if (is_exist_load_data(_info_enemy.info_avatar_id) == false)
                {
                    pre_load_info _info = new pre_load_info();
                    _info.info_res = _info_enemy.info_avatar_id;
                    add_pre_load_info(_info);
                }
                _z_team._lst_team.Add(_z_ch);

                ++_z_slot;
                // At most five members per group; further package entries are ignored.
                if (_z_slot >= 5)
                    break;
            }

            // The tower always takes slot 5, however many members were added.
            _z_slot = 5;
            // tower.
            if (_enemy_tower > 0)
            {
                info_enemy _info_enemy = table_enemy.singleton.find_enemy(_enemy_tower);
                // If the tower enemy is missing from the table, continue drops this whole group's
                // team.
                if (_info_enemy == null) continue;


                qt_char_data _z_ch = new qt_char_data();
                _z_ch._char.clear();
                _z_ch._char.copy(_info_enemy);
                if (_z_ch._char._weapon > 0)
                {
                    _z_ch._weapon._id = mgr_inven.singleton._gen_id_item.get_id();
                    _z_ch._weapon.set_item_table_id(_z_ch._char._weapon);
                }
                _z_ch._slot = _z_slot;

                if (is_exist_load_data(_info_enemy.info_avatar_id) == false)
                {
                    pre_load_info _info = new pre_load_info();
                    _info.info_res = _info_enemy.info_avatar_id;
                    add_pre_load_info(_info);
                }
                _z_team._lst_team.Add(_z_ch);
            }

            // A team is only added once its members and tower are complete.
            _lst_team_data.Add(_z_team);



            // Yields one frame per group.
            yield return 0;
        }

        // The target tower is set only when _enemy_tower_target is positive and found in the
        // table.
        if (_enemy_tower_target > 0)
        {
            info_enemy _info_enemy = table_enemy.singleton.find_enemy(_enemy_tower_target);
            if (_info_enemy != null)
            {
                _qt_siege_target = new qt_char_data();
                _qt_siege_target._char.clear();
                _qt_siege_target._char.copy(_info_enemy);
                if (_qt_siege_target._char._weapon > 0)
                {
                    _qt_siege_target._weapon._id = mgr_inven.singleton._gen_id_item.get_id();
                    _qt_siege_target._weapon.set_item_table_id(_qt_siege_target._char._weapon);
                }
                // The target tower also uses slot 5.
                _qt_siege_target._slot = 5;

                if (is_exist_load_data(_info_enemy.info_avatar_id) == false)
                {
                    pre_load_info _info = new pre_load_info();
                    _info.info_res = _info_enemy.info_avatar_id;
                    add_pre_load_info(_info);
                }
            }
        }

        // Hidden once all groups are packed.
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        // The same siege quest id as pack_team_data_net; here the quest is not stored in
        // _init_quest.
        obj_quest _z_quest = singleton.request_quest_by_id(800001);
        if (null != _z_quest)
        {
            _z_quest.build_external_info_for_siege();
        }
    }

    // 로딩 리스트 생성.
    public void build_pre_load(ref List<pre_load_info> p_lst)
    {
        // Adds the active quest's preload needs to _lst_pre_load, then appends the whole list to
        // p_lst. Each enemy avatar id is queued once, and when it is first queued the extra
        // resources from its set group are queued as well.
        if (null != _active_quest)
        {
            for (int i = 0; i < _active_quest._lst_preload.Count; ++i)
            {
                qt_condi _ch_cd = _active_quest._lst_preload[i];
                if (null == _ch_cd)
                    continue;

                // Conditions with a resource index of 0 or below have nothing to preload.
                if (_ch_cd._res_idx <= 0)
                    continue;

                List<info_enemy_package> _z_lst_package = table_enemy.singleton.get_lst_package(_ch_cd._res_idx);
                if (_z_lst_package.Count <= 0) continue;

                qt_team_data _z_team = new qt_team_data();
                int _z_slot = 0;

                foreach (info_enemy_package _el_package in _z_lst_package)
                {
                    info_enemy _info = table_enemy.singleton.find_enemy(_el_package.info_enemy_id);
                    if (_info == null) continue;

                    // Extra resources are only gathered the first time an avatar is queued, so an
                    // avatar already listed adds no extras.
                    if (is_exist_load_data(_info.info_avatar_id) == false)
                    {
                        pre_load_info _z_pre = new pre_load_info();
                        _z_pre.info_res = _info.info_avatar_id;
                        add_pre_load_info(_z_pre);

                        //avatar avatar_id 로 pre_load table find.
                        info_avatar _z_ava = table_avatar.singleton.find_avatar(_info.info_avatar_id);
                        if (null == _z_ava)
                            continue;

                        // The avatar's set group id selects the list of extra resources to
                        // preload.
                        pre_load_info _z_pre_ava = table_pre_load.singleton.find_info_ava(_z_ava.info_set_group_id);
                        if (null != _z_pre_ava)
                        {
                            //추가 리소스 많큼 로딩 추가.
                            for (int i_res = 0; i_res < _z_pre_ava._lst_res.Count; i_res++)
                            {
                                int _res = _z_pre_ava._lst_res[i_res];

                                if (is_exist_load_data(_res) == false)
                                {
                                    pre_load_info _info_res = new pre_load_info();
                                    _info_res.info_res = _res;
                                    add_pre_load_info(_info_res);
                                }
                            }
                        }
                    }
                }
            }
        }

        // p_lst receives every entry in the list, including those packed earlier for teams.
        p_lst.AddRange(_lst_pre_load);
    }

    /// <summary>
    /// Prepares a pvp match: empties the preload list and routes the matching reply to
    /// query_pvp_matching.
    /// </summary>
    public void request_pvp_matching()
    {
        clear_pre_load_info();
        _query_matching = new query_matching(query_pvp_matching);
    }

    /// <summary>
    /// Hides the processing message and builds the opponent's current party as one team, then
    /// starts the pvp quest. Without a party matching the current team, nothing starts.
    /// </summary>
    public void query_pvp_matching(FenteRio.user_info p_user_info)
    {
        mgr_gui.singleton.hide_type_msg(e_ui_msg_type._e_processing);

        UnityEngine.Debug.Log("################### mgr_quest  : query_pvp_matching");
        bool _team_pick = false;
        FenteRio.st_party _z_party = null;

        // The party whose team equals the user's current party team is used.
        foreach (FenteRio.st_party item in p_user_info._st_player._st_party_list)
        {
            if (item._team == p_user_info._current_party_team)
            {
                _z_party = item;
                _team_pick = true;
                break;
            }
        }
        
        // No matching party means no team and no quest.
        if (false == _team_pick)
        {
            return;
        }

        qt_team_data _team = new qt_team_data();
        _team._user_info = p_user_info;
        pack_party_team(_team, p_user_info, _z_party);
        // Appended without clearing, so teams packed earlier stay ahead of it.
        _lst_team_data.Add(_team);

        // pvp uses quest id 800000.
        obj_quest _z_quest = request_quest_by_id(800000);
        if (null != _z_quest)
        {
            _z_quest.build_external_info_for_pvp();
        }
    }

    // 팀 데이터 얻기.
    public qt_team_data get_qt_team_data(int p_idx)
    {
        // Returns null when p_idx is past the end; p_idx must not be negative, and siege entries
        // may themselves be null.
        if (_lst_team_data.Count <= 0 || _lst_team_data.Count <= p_idx)
            return null;

        return _lst_team_data[p_idx];
    }

    // pvp끝날 때 초기화.
    public void clear_qt_team_data()
    {
        // Empties the preload list, clears each team's data, drops the teams and forgets the siege
        // target.
        _lst_pre_load.Clear();

        foreach (qt_team_data _qt in _lst_team_data)
        {
            if (null == _qt)
                continue;

            _qt.clear();
        }
        _lst_team_data.Clear();

        // The target tower belongs to the team data, so it is dropped with it.
        _qt_siege_target = null;
    }

    public void clear_pre_load_info()
    {
        _lst_pre_load.Clear();
    }

    /// <summary>
    /// Linear scan by resource id.
    /// </summary>
    public bool is_exist_load_data(int p_id)
    {
        foreach (pre_load_info info in _lst_pre_load)
        {
            if (info.info_res == p_id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds without a duplicate check; callers check is_exist_load_data first.
    /// </summary>
    public void add_pre_load_info(pre_load_info p_info)
    {
        _lst_pre_load.Add(p_info);
    }

    /// <summary>
    /// True when no living enemy remains; resurgent enemies count as living even when dead.
    /// </summary>
    public bool is_dead_all_enemy()
    {
        _lst_temp_con.Clear();
        if (false == get_char_no_dead_by_friendship(e_friendship._e_enemy, ref _lst_temp_con))
        {
            return true;
        }
        return false;
    }

    #region fellowship

    /// <summary>
    /// Scratch list reused by is_dead_all_enemy and request_enemy_dead_all.
    /// </summary>
    public List<obj_container> _lst_temp_con = new List<obj_container>();
    /// <summary>
    /// Team slot the summoned friend took; -1 means none.
    /// </summary>
    int _slot_fellowship = -1;


    /// <summary>
    /// Replaces the team data with one team for the friend's user info and enables fellowship; the
    /// character itself is built later by request_fellowship_char.
    /// </summary>
    public void build_fellowship_friend(FenteRio.user_info p_user_info)
    {
        UnityEngine.Debug.Log("################### mgr_quest  : build_fellowship_friend");

        _lst_team_data.Clear();

        qt_team_data _team = new qt_team_data();
        _team._user_info = p_user_info;
        _lst_team_data.Add(_team);
        // From here is_enable_fellowship is true until a friend is summoned.
        _b_fellowship = true;
    }

    /// <summary>
    /// Summons the friend into a free slot of the player's active team and returns whether it
    /// worked. The friend is member 0 of team data 0; it is placed at the team position of the
    /// slot's respawn group, added to the team and loaded. process_fellowship_char finishes its
    /// setup once it has loaded.
    /// </summary>
    public bool request_fellowship_char()
    {
        if (false == _b_fellowship)
        {
            return false;
        }

        obj_control _ctl_player = mgr_obj.singleton.get_self_control();
        if (null == _ctl_player)
        {
            return false;
        }

        obj_avatar_team team = _ctl_player.get_active_avatar_team();
        if (null == team)
        {
            return false;
        }

        // 슬롯 얻기.
        int _enable_slot = team.get_enable_fellowship_slot();
        // A negative slot means the team has no free slot for the friend.
        if (_enable_slot < 0)
        {
            // 캐릭터가 없는 경우는 처리 안함.
            return false;
        }

        // 파티원 데이타.
        qt_team_data _z_cd_team = singleton.get_qt_team_data(0);
        // Team data 0 must be the friend's team from build_fellowship_friend.
        if (null == _z_cd_team)
            return false;

        // Member 0 of that team is the one summoned.
        qt_char_data _z_qt_ava = _z_cd_team.get_team_member(0);
        if (null == _z_qt_ava)
            return false;

        obj_container _z_fellowship = null;
        db_scene _z_db = mgr_loader.singleton._db_scene;

        if (null == _z_db)
            return false;

        int _z_fellowship_group = -1;
        // The slot's current container is kept for restoring and supplies the respawn group; an
        // empty slot uses the team's group.
        _con_save = team.get_avatar_container_from_team_slot(_enable_slot);
        if (null != _con_save)
            _z_fellowship_group = _con_save._respawn_group;
        else
            _z_fellowship_group = team.get_respawn_group();

        // Built as a friend under mgr_obj's game root.
        _z_fellowship = singleton.create_char_by_qt_char_data(_z_qt_ava, e_friendship._e_friend, mgr_obj.singleton._root_game);

        if (null != _z_fellowship)
        {
            UnityEngine.Debug.Log(string.Format("request_fellowship_char {0},{1}", _z_fellowship_group, _enable_slot));

            // Placed at its team slot position and marked as the player's own member in team 0.
            Transform _my_tf = _z_db.get_team_pos(_z_fellowship_group, _enable_slot);
            _z_fellowship.set_tf(_my_tf);
            // set_self marks the friend as the player's own character.
            _z_fellowship.set_self(true);
            _z_fellowship.set_qt_team(0);
            _z_fellowship.set_enemy_some_info(_enable_slot);
            _z_fellowship.set_respawn_info(_z_fellowship_group, _enable_slot);
        }

        if (null == _z_fellowship)
        {
            return false;
        }

        // The avatar load starts only after placement.
        StartCoroutine(_z_fellowship.load_avatar());


        // The friend takes the slot and the state records it for removal.
        team.add_container(_enable_slot, _z_fellowship);
        _con_fellowship = _z_fellowship;
        _slot_fellowship = _enable_slot;

        // process_fellowship_char completes the GUI and skill setup once the load finishes.
        return true;
    }

    /// <summary>
    /// Runs every frame; once the summoned friend has loaded, it adds it to the GUI, hides the
    /// fellowship button and sets auto skill from the saved preference, exactly once.
    /// </summary>
    public void process_fellowship_char()
    {
        if (false == _b_fellowship)
            return;

        if (null == _con_fellowship)
            return;

        // The init flag stops this setup from repeating.
        if (false == _b_fellowship_init)
        {
            if (_con_fellowship.is_loaded())
            {
                mgr_gui.singleton.add_avatar_in_empty_and_dead(_con_fellowship);
                mgr_gui.singleton.set_fellowship_button(false);

                // The PLAY_AUTO_SKILL preference defaults to 0; any positive value turns auto
                // skill on.
                int _auto_skill = PlayerPrefs.GetInt("PLAY_AUTO_SKILL", 0);
                if(_auto_skill > 0)
                {
                    _con_fellowship.set_auto_skill(true);
                }
                else
                {
                    _con_fellowship.set_auto_skill(false);
                }
                // Set only after the load, so an unloaded friend is checked again next frame.
                _b_fellowship_init = true;
            }
        }
    }

    /// <summary>
    /// True while fellowship is enabled and no friend has been summoned yet.
    /// </summary>
    public bool is_enable_fellowship()
    {
        if (false == _b_fellowship)
        {
            return false;
        }

        if (null != _con_fellowship)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Puts the saved container back into the friend's slot, stops tracking the friend, destroys it
    /// and resets all fellowship state. It does nothing while the player has no control or no
    /// active team.
    /// </summary>
    public void remove_fellowship_char()
    {
        if (null == _con_fellowship)
        {
            return;
        }

        obj_control _ctl_player = mgr_obj.singleton.get_self_control();
        if (null == _ctl_player)
        {
            return;
        }

        obj_avatar_team team = _ctl_player.get_active_avatar_team();
        if (null == team)
        {
            return;
        }

        // 기존 저장 정보 복사.
        team.reset_container(_slot_fellowship, _con_save);
        // remove_char drops the friend from _mdic_obj before its object is destroyed below.
        remove_char(_con_fellowship);
        // 원본 삭제.
        if (null != _con_fellowship)
        {
            GameObject.DestroyObject(_con_fellowship.gameObject);
        }

        // Every fellowship field goes back to its default, so is_enable_fellowship is false until
        // build_fellowship_friend runs again.
        _slot_fellowship = -1;
        _con_fellowship = null;
        _con_save = null;
        _b_fellowship = false;
        _b_fellowship_init = false;
        _user_summon = null;
    }

    public obj_container get_saved_obj_container()
    {
        return _con_save;
    }

    #endregion

    /// <summary>
    /// Kills each living or resurgent enemy, naming the first member of the player's active team as
    /// the killer.
    /// </summary>
    public void request_enemy_dead_all()
    {
        _lst_temp_con.Clear();
        // Returns at once when no enemy is left alive.
        if (false == get_char_no_dead_by_friendship(e_friendship._e_enemy, ref _lst_temp_con))
        {
            return;
        }

        obj_control _ctl_player = mgr_obj.singleton.get_self_control();
        if (null == _ctl_player)
        {
            return;
        }

        // Without a first team member nobody is killed.
        obj_container _target = _ctl_player.get_first_member_in_active_team();
        if (null == _target)
        {
            return;
        }

        foreach (obj_container con in _lst_temp_con)
        {
            if (null == con)
                continue;

            // apply_dead gets the player's first member as the source of the kill.
            con.apply_dead(_target);
        }
    }

    /// <summary>
    /// Plays one animation on each living, active character of a side.
    /// </summary>
    public void play_ani_friendship_no_dead(e_friendship p_e_val, e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed)
    {
        foreach (int key in _mdic_obj.Keys)
        {
            List<obj_container> list = _mdic_obj[key];
            foreach (obj_container con in list)
            {
                if (con.get_friend_ship() == p_e_val)
                {
                    if (con.is_dead() || con.is_active() == false)
                    {
                        continue;
                    }
                    con.play_ani(p_anim, p_idx, p_mode, p_speed);
                }
            }
        }
    }

    /// <summary>
    /// Reports a failed or abandoned battle to the server by panel type; it does not tear anything
    /// down, set the lock or show a message. A quit from the panel message sends the forced end
    /// type where one exists and skips the crusader and personal siege reports.
    /// </summary>
    public void send_quest_fail(obj_quest p_quest, bool p_quit_from_panel_msg)
    {
        obj_control _ctl = mgr_obj.singleton._ctl_self;

        int _quest_id = p_quest.get_quest_id();

        obj_control _z_control_player = mgr_obj.singleton.get_self_control();

        // Stored for the branches below and for later remove paths.
        _remove_quest_from_panel_msg = p_quit_from_panel_msg;

        ui_panel_info info = mgr_blackboard.singleton._save_pl_info;

        if (info != null)
        {
            // pvp and team pvp report a loss with an empty win value, zero power and no alive
            // list.
            if (info._e_type == ui_panel_info.e_type._pvp)
            {
                FenteRio.user_info _user_info = _opponent_user_info;
                if(_user_info != null)
                    FenteRio.web.singleton.send_pvp2_end_req(_user_info._aid, string.Empty, 0, null);
            }
            else if (info._e_type == ui_panel_info.e_type._tpvp)
            {
                FenteRio.user_info _user_info = _opponent_user_info;
                if(_user_info != null)
                    FenteRio.web.singleton.send_tpvp_end_req(_user_info._aid, string.Empty, 0, null);
            }
            else if (info._e_type == ui_panel_info.e_type._collection)
            {

            }
            else if (info._e_type == ui_panel_info.e_type._avatar_information)
            {

            }
            else if (info._e_type == ui_panel_info.e_type._personal_siege)
            {
                // A quit from the panel sends no personal siege report.
                if (!p_quit_from_panel_msg)
                {
                    request_personal_siege_qt_end_fail();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._crusader)
            {
                if (!p_quit_from_panel_msg)
                {
                    request_crusader_qt_end_fail();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._siege)
            {
                // Siege reports a loss with the dead member count, then hands the siege team back;
                // the control must exist here.
                FenteRio.st_rvr_attack_result _result = new FenteRio.st_rvr_attack_result();
                _result._b_win = false;
                _result._death_avatar_count = (uint)_z_control_player.get_count_siege_team_dead_member();
                _result._defence_user_info = _siege_defend_user;
                _result._destroy_tower_count = 0;
                _result._kill_avatar_count = 0;
                FenteRio.web.singleton.send_quest_end_req((uint)_quest_id, _result);

                if (null != _ctl)
                {
                    _ctl.return_siege_active_team();
                }
            }
            else if (info._e_type == ui_panel_info.e_type._hidden)
            {
                // Hidden mode goes through request_hidden_dungeon_end with success false, passing
                // the quit flag.
                singleton.request_hidden_dungeon_end(p_quest.get_quest_id(), false, null, null, p_quit_from_panel_msg);
            }
            else if (info._e_type == ui_panel_info.e_type._evt_hidden)
            {
                List<string> _lst = util_avatar.get_current_dungeon_team_avatar_db_id_list();
                // The same choice of forced or fail end type as the general case below, sent as a
                // hidden-dungeon quest end.
                if (true == _remove_quest_from_panel_msg)
                {
                    FenteRio.web.singleton.send_hd_quest_end_req(singleton._id_hidden, singleton._e_HIDDEN_DUNGEON_CREATION_TYPE
                                                           , FenteRio.e_quest_end_type.e_forced, _lst);
                }
                else
                {
                    FenteRio.web.singleton.send_hd_quest_end_req(singleton._id_hidden, singleton._e_HIDDEN_DUNGEON_CREATION_TYPE
                                                           , FenteRio.e_quest_end_type.e_fail, _lst);
                }
            }
            else
            {
                List<string> _lst = util_avatar.get_current_dungeon_team_avatar_db_id_list();
                // Quitting from the panel sends the forced end type, otherwise the fail end type.
                if (true == _remove_quest_from_panel_msg)
                {
                    FenteRio.web.singleton.send_quest_end_req((uint)_quest_id, FenteRio.e_quest_end_type.e_forced, null, _lst);
                }
                else
                {
                    FenteRio.web.singleton.send_quest_end_req((uint)_quest_id, FenteRio.e_quest_end_type.e_fail, null, _lst);
                }
            }
        }
    }

    /// <summary>
    /// Like the avatar-based creator, but first copies the given enemy data when it is provided,
    /// then sets the avatar info.
    /// </summary>
    public obj_container create_char_by_avatar(int p_avatar_id, e_friendship p_e_friend, int spawn, int p_idx, GameObject p_parent, info_enemy p_enemy)
    {
        obj_container _container = null;

        db_scene _db = mgr_loader.singleton._db_scene;
        if (null != _db)
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, _db.gameObject);
        }
        else
        {
            _container = mgr_obj.singleton.create_char_enemy(p_avatar_id, null);
        }

        if (null != mgr_loader.singleton)
        {
            db_scene _db_scene = mgr_loader.singleton._db_scene;
            if (null != _db_scene)
            {
                Transform _trf = _db_scene.get_spawn_pos(spawn, p_idx);
                _container.set_tf(_trf);
                _container.set_enemy_some_info(p_idx);
                _container.set_respawn_info(spawn, p_idx);
            }
        }

        if (null != _container)
        {
            // The enemy data is copied before set_info so the avatar id set afterwards is kept.
            if (null != p_enemy)
            {
                _container._char.copy(p_enemy);
            }
            _container._char.set_info(p_avatar_id);
            _container.set_friend(p_e_friend);
            _container.view_hud_char_info(true);
            _mdic_obj.Add(p_avatar_id, _container);

            StartCoroutine(_container.load_avatar());

            info_item _item = _container._char.get_weapon();
            if(_item != null)
            {
                storage_item _st = new storage_item();
                _st._id = mgr_inven.singleton._gen_id_item.get_id();
                _st.set_item_table_id(_item.info_id);

                char_item _ch_item = new char_item();
                _ch_item.set_info(_st);
                _container.change_weapon(_ch_item);
            }

            _container.add_all_base_skill();
            _container.rebuild_buff();

            mgr_blackboard.singleton.add_container(_container);
        }
        return _container;
    }



    public Dictionary<string, FenteRio.st_avatar_status> _personal_siege_match = new Dictionary<string, FenteRio.st_avatar_status>();
    List<FenteRio.st_avatar_status> _lst_st_ava_personal_siege = new List<FenteRio.st_avatar_status>();

    /// <summary>
    /// Packs the personal siege enemy team like pack_crusader_data: only living members with server
    /// data, with hp and cost from the crusader fields and the personal siege flag set.
    /// </summary>
    public void pack_personal_siege_data(obj_avatar_team p_team, FenteRio.user_info p_user_info)
    {
        // Setting this switches request_move and check_dead to the personal siege team.
        _team_enemy_personal_siege = p_team;

        _lst_team_data.Clear();

        qt_team_data _team = new qt_team_data();
        _team._index = 0;

        for (int i = 0; i < 5; ++i)
        {
            obj_container _con = p_team.get_avatar_container_from_team_slot(i);
            if (null == _con)
                continue;

            // no dead.
            if (_con.is_dead())
                continue;

            FenteRio.st_avatar _avatar = _con.get_st_avatar_in_user_info();
            if (null == _avatar)
                continue;

            qt_char_data _char_data = pack_char_data(_avatar, p_user_info, i);
            _char_data._b_personal_siege = true;

            // The personal siege uses the same carried hp and cost fields as the crusader.
            _char_data._hp_max = _con._crusader_max_hp;
            _char_data._hp = _con._crusader_hp;
            _char_data._cost = _con._crusader_cost;

            _char_data._b_dead = _con.is_dead();

            _team._lst_team.Add(_char_data);
        }

        _lst_team_data.Add(_team);
    }

    /// <summary>
    /// Clears the personal siege enemy team.
    /// </summary>
    public void return_personal_siege()
    {
        _team_enemy_personal_siege = null;
    }

    // 침략 전투 시작: the raided mine's first party still standing is the enemy team. The battle
    // runs in the active quest, as no quest id is named for invasions.
    public void query_personal_siege_matching(FenteRio.user_info p_user_info, FenteRio.st_invasion.st_match_mine p_st_match_mine)
    {
        foreach (uint _party_index in p_st_match_mine._st_party_dic.Keys)
        {
            // Parties already defeated are skipped; the first one still standing is fought and the
            // loop ends.
            if (util_personal_siege.is_defeated_opponet_team((int)_party_index))
                continue;

            // Must be computed before the fight so that the end request can tell whether this is
            // the final party.
            _b_personal_siege_last_team = is_last_personal_siege(p_st_match_mine);
            // Battle data is set up for the chosen party before the team is built.
            initialize_battle_data__personal_siege_plunder(p_user_info, p_st_match_mine, (int)_party_index);

            // The opponent team is built, given the stored statuses and packed into team data 0.
            obj_avatar_team _team = util_personal_siege.get_opponent_team(p_user_info, p_st_match_mine, (int)_party_index);
            _team.build_personal_siege(p_st_match_mine._st_avatar_status_dic);
            pack_personal_siege_data(_team, p_user_info);

            // The active quest receives the personal siege setup.
            if (null != _active_quest)
            {
                _active_quest.build_external_info_for_personal_siege();
            }
            // Only one party is fought per call.
            return;
        }
    }

    /// <summary>
    /// Ends a personal siege fight: gathers both sides' statuses like the crusader end and sends
    /// them; the extra "succeed" argument is added only when the last party has been wiped out.
    /// </summary>
    public void request_personal_siege_qt_end(query_empty p_callback)
    {
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null);
        _b_lock_quest = true;

        _qy_personal_siege_end_resp = p_callback;
        _remove_quest_from_panel_msg = false;

        FenteRio.st_avatar_status_list _lst_info = new FenteRio.st_avatar_status_list();

        qt_team_data _team_my = get_qt_team_data(0);
        Dictionary<string, string> _dic_my_killer = null;
        if (_team_my != null)
        {
            _team_my.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }

        // Checked before the player's statuses are added to the list.
        bool b_all_dead_enemy = is_all_part_dead_personal_siege();


        obj_control _ctl = mgr_obj.singleton._ctl_self;
        obj_avatar_team _crusader_enemy = _ctl.get_active_avatar_team();
        if (_crusader_enemy != null)
        {
            _crusader_enemy.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }

        // Without the succeed argument the report goes out as an ordinary battle end.
        if (b_all_dead_enemy)
        {
            FenteRio.web.singleton.send_invasion_battle_end_req(_lst_info, "succeed");
        }
        else
        {
            FenteRio.web.singleton.send_invasion_battle_end_req(_lst_info);
        }
    }

    /// <summary>
    /// Same status report as request_personal_siege_qt_end, without the message, lock, callback or
    /// success check; send_quest_fail uses it.
    /// </summary>
    public void request_personal_siege_qt_end_fail()
    {
        Dictionary<string, string> _dic_my_killer = null;
        FenteRio.st_avatar_status_list _lst_info = new FenteRio.st_avatar_status_list();
        obj_control _ctl = mgr_obj.singleton._ctl_self;

        qt_team_data _team_my = get_qt_team_data(0);
        if (_team_my != null)
        {
            _team_my.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }

        obj_avatar_team _crusader_enemy = _ctl.get_active_avatar_team();
        if (_crusader_enemy != null)
        {
            _crusader_enemy.get_lst_update_crusader(ref _lst_info, ref _dic_my_killer);
        }
        FenteRio.web.singleton.send_invasion_battle_end_req(_lst_info);
    }

    /// <summary>
    /// True only when the fight was against the last standing party and team data 0 reports every
    /// member dead.
    /// </summary>
    public bool is_all_part_dead_personal_siege()
    {
        if (false == _b_personal_siege_last_team)
            return false;

        qt_team_data _team_enemy = get_qt_team_data(0);
        if (_team_enemy == null)
            return false;

        if (_team_enemy._b_all_dead == false)
            return false;

        return true;
    }

    /// <summary>
    /// Counts the parties still standing under the rule described inside.
    /// </summary>
    public bool is_last_personal_siege(FenteRio.st_invasion.st_match_mine p_st_match_mine)
    {
        Dictionary<string, FenteRio.st_avatar_status> _dic_avastatus = p_st_match_mine._st_avatar_status_dic;
        // Example: three parties where one party's avatars all have hp 0 leaves two standing, so
        // the result is false; with one standing, or none, it is true.
        int _party_count = p_st_match_mine._st_party_dic.Count;
        int _live_count = 0;

        // A party stands while one of its avatars has no status yet or hp above 0. The party
        // about to be fought is the last when no other party stands.
        foreach (FenteRio.st_invasion.st_party _party in p_st_match_mine._st_party_dic.Values)
        {
            if (_party._st_avatar_list != null)
            {
                for(int i = 0; i<_party._st_avatar_list.Count;++i)
                {
                    FenteRio.st_avatar _avatar = _party._st_avatar_list[i];
                    if (_avatar == null)
                        continue;

                    FenteRio.st_avatar_status _status = null;
                    if (false == _dic_avastatus.TryGetValue((string)_avatar._id, out _status) || null == _status || 0 < _status._hp)
                    {
                        ++_live_count;
                        break;
                    }
                }
            }
        }
        // The party about to be fought counts itself, hence the limit of 1.
        return _live_count <= 1;
    }


    /// <summary>
    /// Prepares a team pvp match by emptying the preload list and the team data.
    /// </summary>
    public void request_team_pvp_matching()
    {
        clear_pre_load_info();

        _lst_team_data.Clear();
    }

    // The opponent's parties are the enemy teams, one per party, and the team pvp quest starts.
    public void query_team_pvp_matching(FenteRio.user_info p_user_info)
    {
        _lst_team_data.Clear();
        // Packing must finish before the quest is requested, since the quest reads the packed
        // teams.
        pack_team_pvp_data(p_user_info, ref _lst_team_data);

        obj_quest _z_quest = request_quest_by_id(Constant.Logic._tpvp_quest_index);
        if (null != _z_quest)
        {
            _z_quest.build_external_info_for_team_pvp();
        }
    }

    /// <summary>
    /// Replaces p_lst with one team per party of the user, indexed in party order and carrying the
    /// user info.
    /// </summary>
    public void pack_team_pvp_data(FenteRio.user_info p_user_info, ref List<qt_team_data> p_lst)
    {
        bool _team_pick = false;
        FenteRio.st_party _z_party = null;

        // p_lst is cleared first, so callers passing _lst_team_data lose any earlier teams.
        p_lst.Clear();
        for (int i = 0; i < p_user_info._st_player._st_party_list.Count; ++i)
        {
            FenteRio.st_party _party = p_user_info._st_player._st_party_list[i];
            qt_team_data _team = new qt_team_data();
            // Team index i matches the party's position in the list.
            _team._index = i;
            _team._user_info = p_user_info;
            pack_party_team(_team, p_user_info, _party);
            p_lst.Add(_team);
        }
    }

    /// <summary>
    /// Fills p_lst with one empty, indexed team per entry of p_party_list; no members are packed.
    /// </summary>
    public void pack_team_pvp_data_my_team(FenteRio.user_info p_user_info, ref List<FenteRio.st_party> p_party_list, ref List<qt_team_data> p_lst)
    {
        bool _team_pick = false;
        FenteRio.st_party _z_party = null;

        p_lst.Clear();

        for (int i = 0; i < p_party_list.Count; ++i)
        {
            FenteRio.st_party _party = p_party_list[i];

            qt_team_data _team = new qt_team_data();
            _team._index = i;
            p_lst.Add(_team);
        }
    }

    /// <summary>
    /// Clears the team at p_idx but leaves its entry in the list; out-of-range or null entries are
    /// ignored.
    /// </summary>
    public void clear_team_pvp_by_idx(int p_idx)
    {
        if (p_idx >= _lst_team_data.Count)
            return;

        qt_team_data _team = _lst_team_data[p_idx];
        if (null == _team)
            return;

        // The slot keeps its position, so later indexes do not shift.
        _team.clear();
    }

    #region tutorial.

    /// <summary>
    /// Current tutorial quest id, updated by the tutorial starters.
    /// </summary>
    public int _tut_quest;
    /// <summary>
    /// is_first_tut compares the current tutorial with this value.
    /// </summary>
    public int _first_tut = 300000;
    public string _file_movie = string.Empty;
    public obj_quest _active_tut = null;
    public bool _check_first_tut = false;

    /// <summary>
    /// True while the current tutorial is still the starting one.
    /// </summary>
    public bool is_first_tut()
    {
        if (_tut_quest == _first_tut)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reset to false in create_quest for each new quest.
    /// </summary>
    public bool _lock_quest_end = false;
    /// <summary>
    /// Reset to false at the start of remove_quest.
    /// </summary>
    public bool _lock_prolog = false;

    /// <summary>
    /// Sets up an existing quest object as the tutorial with id p_id and builds its state, but does
    /// not start it; there is no lock check.
    /// </summary>
    public obj_quest request_quest_tut_by_id(int p_id, obj_quest p_quest)
    {
        if (null == p_quest)
            return null;

        _tut_quest = p_id;
        p_quest.set_info(_tut_quest);
        p_quest.set_quest_to_state();

        _active_tut = p_quest;

        return _active_tut;
    }

    /// <summary>
    /// Starts an already created tutorial quest; request_quest_next_seq hands tutorial quests here.
    /// It returns null while the quest lock is set.
    /// </summary>
    public obj_quest request_quest_next_tut(int p_id, obj_quest p_quest)
    {
        // While locked, the quest object stays unstarted and is not recorded as the active
        // tutorial.
        if (_b_lock_quest)
            return null;

        _tut_quest = p_id;
        p_quest.set_info(_tut_quest);
        p_quest.set_quest_to_state();
        p_quest.change_state(StateID.qt_start);

        _active_tut = p_quest;

        return _active_tut;
    }

    /// <summary>
    /// Builds and starts the next tutorial; online its id comes from the server's tutorial index,
    /// and an id of 0 or below or a set lock returns null.
    /// </summary>
    public obj_quest request_quest_next_tut()
    {
        if (false == mgr_network.singleton._b_single)
        {
            FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
            // Single mode keeps the id set by remove_quest_tut.
            _tut_quest = (int)_qt_info._tutorial_idx;
        }

        if (_tut_quest <= 0)
            return null;

        if (_b_lock_quest)
            return null;

        info_quest _info_quest = table_quest.singleton.find_quest(_tut_quest);
        if (null != _info_quest)
        {
            obj_quest qt = create_quest(_info_quest.info_res);
            if (null != qt)
            {
                qt.set_info(_tut_quest);
                qt.set_quest_to_state();
                qt.change_state(StateID.qt_start);
            }
            // Set even when create_quest returned null, so the active tutorial can become null
            // here.
            _active_tut = qt;
            return qt;
        }
        return null;
    }

    /// <summary>
    /// Removes a tutorial quest without any battle teardown: it flags and destroys the quest,
    /// updates the tutorial id in single mode and, if _b_next_quest is set, asks the server to
    /// start the next tutorial.
    /// </summary>
    public void remove_quest_tut(obj_quest p_quest)
    {
        if (null == p_quest)
            return;


        p_quest._b_remove = true;

        obj_control _ctl = mgr_obj.singleton._ctl_self;

        bool b_next_quest = p_quest._b_next_quest;

        _active_tut = null;
        _qt_reward_info = null;

        // refresh seq.
        if (mgr_network.singleton._b_single)
        {
            // The next id is taken only if it is positive.
            if (p_quest.get_next() > 0)
            {
                _tut_quest = p_quest.get_next();
            }
        }

        // Tutorial quests are not in _lst_pool, so there is no pool entry to remove.
        GameObject.DestroyObject(p_quest.gameObject);

        // The server start reply, on_quest_tut_start_req_next_seq, builds the next tutorial.
        if (b_next_quest)
        {
            FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
            request_quest_tut_start_next_seq();
        }

        log_reporter.ReportLog_CurrentDepth(100, "[end] --- remove_quest()");
    }

    // db에 저장하기 위해 다음 시퀀스로 강제 진행.
    private void request_quest_tut_start_next_seq()
    {
        // Sends the server's tutorial index as a quest start.
        FenteRio.quest_info _qt_info = FenteRio.web.singleton._user_info.get_quest_info();
        int _request_info_index = (int)_qt_info._tutorial_idx;
        FenteRio.web.singleton.request_quest_start(_request_info_index, on_quest_tut_start_req_next_seq);
    }

    /// <summary>
    /// Reply: success builds the next tutorial, failure shows a fixed message; the wait popup is
    /// closed either way.
    /// </summary>
    public void on_quest_tut_start_req_next_seq(object[] p_parameters)
    {
        if (mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        bool _create = true;
        bool _success = (bool)p_parameters[0];
        if (false == _success)
        {
            log_reporter.ReportWarning_server_res("on_quest_tut_start_req_next_seq. faild.");
            _create = false;
        }
        if (_create)
        {
            singleton.request_quest_next_tut();
        }
        else
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "엘피스 생성 실패.", e_ui_msg._e_ok, null, null, null);
        }
    }
    #endregion

    /// <summary>
    /// Mirrors the last value passed to set_active_inst_tuto_all.
    /// </summary>
    public bool _b_explain_quest_act = true;
    public bool _b_clear_explain_qt = false;


    /// <summary>
    /// A one-shot request: when the flag is set it is cleared and the stored completion string is
    /// wiped.
    /// </summary>
    public void process_explain_qt()
    {
        if (_b_clear_explain_qt == true)
        {
            _b_clear_explain_qt = false;
            clear_complete_inst_tuto();
        }
    }

    /// <summary>
    /// Ids of instant tutorials that are no longer wanted, worked out in buid_inst_tuto.
    /// </summary>
    private List<int> _lst_del_inst_id = new List<int>();
    /// <summary>
    /// Completed instant tutorial ids from the TUTO_INST_COMPLETE preference, loaded once by
    /// build_lst_complete_tut_inst.
    /// </summary>
    public List<int> _lst_complete_tut_inst = new List<int>();


    /// <summary>
    /// Parent for instant tutorial objects made by create_quest_base.
    /// </summary>
    public GameObject _root_inst_tuto = null;


    /// <summary>
    /// Loads the pipe-separated completion list once; later calls return at once because the build
    /// flag stays set.
    /// </summary>
    public void build_lst_complete_tut_inst()
    {
        // After the first build, changes to the preference are not re-read; set_complete_inst_tuto
        // keeps the list in step itself.
        if (_b_build_tuto_inst)
            return;

        _b_build_tuto_inst = true;
        _lst_complete_tut_inst.Clear();

        string _str = PlayerPrefs.GetString("TUTO_INST_COMPLETE", string.Empty);
        if (string.IsNullOrEmpty(_str))
        {
            return;
        }

        // Example: "12|40|x" splits into three parts.
        string[] _z_str_list = _str.Split(new char[] { '|' });

        if (_z_str_list.Length <= 0)
            return;

        foreach (string _str_idx in _z_str_list)
        {
            int _id = 0;
            // Parts that are not integers are skipped, so "12|40|x" yields 12 and 40.
            if (int.TryParse(_str_idx, out _id))
            {
                _lst_complete_tut_inst.Add(_id);
            }
        }
    }

    /// <summary>
    /// Scratch list filled by the quest table for the given level.
    /// </summary>
    List<qt_lv_min_max> _lst_tut_inst = new List<qt_lv_min_max>();

    /// <summary>
    /// Guard flag for build_lst_complete_tut_inst.
    /// </summary>
    public bool _b_build_tuto_inst = false;
    /// <summary>
    /// Must be true for buid_inst_tuto to do anything.
    /// </summary>
    public bool _b_explain_quest = false;

    /// <summary>
    /// Brings the live instant tutorials in line with those listed for level p_lvl: listed ones
    /// that exist stay, new ones that are not completed are created and started, and existing ones
    /// no longer listed have their panel finished and are destroyed. For example, live {1, 2} with
    /// listed {2, 3} keeps 2, adds 3 and removes 1.
    /// </summary>
    public void buid_inst_tuto(int p_lvl)
    {
        if (false == _b_explain_quest)
            return;

        // Starts with every live id marked for removal; listed ids are taken off this list.
        _lst_del_inst_id.Clear();
        foreach (int key in _dic_tut_inst.Keys)
        {
            _lst_del_inst_id.Add(key);
        }

        _lst_tut_inst.Clear();
        // The quest table fills the list of tutorials for this level.
        table_quest.singleton.get_tuto_qt_list(p_lvl, ref _lst_tut_inst);
        for (int i = 0; i < _lst_tut_inst.Count; ++i)
        {
            qt_lv_min_max _qt_lv_min_max = _lst_tut_inst[i];

            info_quest _qt_info = _qt_lv_min_max._quest;
            // Already live: it stays and is no longer marked for removal.
            if (_lst_del_inst_id.Contains(_qt_info.info_id))
            {
                _lst_del_inst_id.Remove(_qt_info.info_id);
            }
            else
            {
                // Completed tutorials are never created again.
                if (is_complete_inst_tuto(_qt_info.info_id))
                    continue;

                // Created outside _lst_pool, under _root_inst_tuto.
                obj_quest _z_qt = create_quest_base(_qt_info.info_res);
                if (null == _z_qt)
                    continue;

                add_inst_tuto(_qt_info.info_id, _z_qt);

                _z_qt.set_info(_qt_info.info_id);
                _z_qt.set_quest_to_state();
                _z_qt.change_state(StateID.qt_start);
            }
        }

        // Whatever remains marked is no longer listed for this level.
        for (int i = 0; i < _lst_del_inst_id.Count; ++i)
        {
            int _del_id = _lst_del_inst_id[i];
            obj_quest _z_qt = get_inst_tuto(_del_id);
            if (null == _z_qt)
                continue;

            // The tutorial's panel is finished before its quest is destroyed.
            ui_panel_tuto_inst_idx _z_panel = (ui_panel_tuto_inst_idx)mgr_gui.singleton.get_tuto_inst_idx(_del_id);
            if (_z_panel != null)
            {
                _z_panel.request_finish();
            }

            remove_inst_tuto(_del_id);
            GameObject.DestroyObject(_z_qt.gameObject);
        }

        _lst_del.Clear();
    }

    /// <summary>
    /// Instantiates a quest prefab under _root_inst_tuto without the resets, ad notice or pooling
    /// of create_quest; a missing resource returns null.
    /// </summary>
    public obj_quest create_quest_base(int p_res)
    {
        data_resource _info = table_resource.singleton.find_info(p_res);
        if (null == _info)
        {
            return null;
        }

        // A failed load returns null before anything is instantiated.
        UnityEngine.Object _z_obj = mgr_resource.singleton.Load(_info._bundle_name, _info._name);
        if (null == _z_obj)
            return null;

        GameObject obj = Instantiate(_z_obj) as GameObject;

        // Parented under the tutorial root when one is set.
        if (null != _root_inst_tuto)
        {
            obj.transform.parent = _root_inst_tuto.transform;
        }

        if (null == obj)
        {
            return null;
        }
        obj_quest qt = obj.GetComponent<obj_quest>();
        return qt;
    }

    /// <summary>
    /// Live instant tutorial quests by quest id.
    /// </summary>
    public Dictionary<int, obj_quest> _dic_tut_inst = new Dictionary<int, obj_quest>();

    /// <summary>
    /// Shows or hides one instant tutorial quest object; unknown ids are ignored.
    /// </summary>
    public void set_active_inst_tuto(int p_qidx, bool p_val)
    {
        if (_dic_tut_inst.ContainsKey(p_qidx) == false)
            return;

        obj_quest _z_quest_info = _dic_tut_inst[p_qidx];
        _z_quest_info.gameObject.SetActive(p_val);
    }

    /// <summary>
    /// Shows or hides every instant tutorial and records the choice.
    /// </summary>
    public void set_active_inst_tuto_all(bool p_val)
    {
        _b_explain_quest_act = p_val;
        foreach (obj_quest _z_quest in _dic_tut_inst.Values)
        {
            _z_quest.gameObject.SetActive(p_val);
        }
    }

    /// <summary>
    /// A duplicate id keeps the first quest and ignores the new one.
    /// </summary>
    public void add_inst_tuto(int p_qid, obj_quest p_qt)
    {
        if (_dic_tut_inst.ContainsKey(p_qid) == true)
            return;

        _dic_tut_inst.Add(p_qid, p_qt);
    }

    /// <summary>
    /// Forgets the id; the object is destroyed by the caller.
    /// </summary>
    public void remove_inst_tuto(int p_qid)
    {
        if (false == _dic_tut_inst.ContainsKey(p_qid))
            return;

        _dic_tut_inst.Remove(p_qid);
    }

    /// <summary>
    /// Returns the quest for the id, or null when it is not registered.
    /// </summary>
    public obj_quest get_inst_tuto(int p_qid)
    {
        if (false == _dic_tut_inst.ContainsKey(p_qid))
            return null;

        obj_quest _z_qt = _dic_tut_inst[p_qid];
        if (null != _z_qt)
        {
            return _z_qt;
        }
        return null;
    }

    /// <summary>
    /// True when a live instant tutorial has this id.
    /// </summary>
    public bool is_exist_inst_tuto(int p_qid)
    {
        if (_dic_tut_inst.ContainsKey(p_qid) == false)
            return false;

        return true;
    }

    /// <summary>
    /// Loads the completion list on first use, then searches it linearly.
    /// </summary>
    public bool is_complete_inst_tuto(int p_qidx)
    {
        // Ensures the list reflects the stored preference before the search.
        build_lst_complete_tut_inst();

        for (int i = 0; i < _lst_complete_tut_inst.Count; ++i)
        {
            int _el = _lst_complete_tut_inst[i];
            if (_el == p_qidx)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Marks an instant tutorial done: finishes its panel, hides its quest and adds its id once to
    /// both the list and the stored string.
    /// </summary>
    public void set_complete_inst_tuto(int p_qidx)
    {
        //완료된 것은 컨트롤 안함.
        ui_panel_tuto_inst_idx _z_panel = (ui_panel_tuto_inst_idx)mgr_gui.singleton.get_tuto_inst_idx(p_qidx);
        // The panel is finished before the quest is hidden.
        if (_z_panel != null)
        {
            _z_panel.request_finish();
        }

        // The quest object is only deactivated, not destroyed.
        set_active_inst_tuto(p_qidx, false);

        // Loads the list first so that the duplicate check below sees the stored ids.
        build_lst_complete_tut_inst();

        string _str = PlayerPrefs.GetString("TUTO_INST_COMPLETE", string.Empty);
        if (string.IsNullOrEmpty(_str))
        {
            // The first id is stored without a separator, for example "5".
            PlayerPrefs.SetString("TUTO_INST_COMPLETE", p_qidx.ToString());
            _lst_complete_tut_inst.Add(p_qidx);
            return;
        }

        // A new id is appended with a pipe, so "5" and then 9 gives "5|9"; an id already listed
        // changes nothing.
        if (is_complete_inst_tuto(p_qidx) == false)
        {
            _lst_complete_tut_inst.Add(p_qidx);
            _str = _str + "|" + p_qidx.ToString();
            PlayerPrefs.SetString("TUTO_INST_COMPLETE", _str);
        }
    }

    /// <summary>
    /// Clears only the stored string; the in-memory list and the build flag keep their values.
    /// </summary>
    public void clear_complete_inst_tuto()
    {
        PlayerPrefs.SetString("TUTO_INST_COMPLETE", string.Empty);
    }


    /// <summary>
    /// Values captured for the result screen: coin, exp, clear grade, start time, end type and a
    /// snapshot of the user data.
    /// </summary>
    public struct prev_data_for_result
    {
        public ulong _coin;
        public ulong _exp;
        public uint _clear_grade;
        public DateTime _start_time;
        public FenteRio.e_quest_end_type _quest_end_type;
        public util_user_data.user_data _user_data;
    }

    /// <summary>
    /// Separate user data snapshot used for tutorials.
    /// </summary>
    public util_user_data.user_data _tut_user_data = new util_user_data.user_data();
}
