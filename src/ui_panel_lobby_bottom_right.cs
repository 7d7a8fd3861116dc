/*
 * Runs the lobby panel that shows guide quests and the adventure shortcut. Start refreshes VIP
 * purchase state, works out whether mail should be checked first, hides the completion icons and
 * sets the label text. It then asks mgr_notice_point to refresh from the server, with
 * lobby_ui_refresh as the follow-up call. update_guide_mission fills the two guide-quest labels
 * from the user's guide quest IDs, and fills the third from the lowest unlocked dungeon map. The
 * _com_guide flags it sets decide what the guide buttons open. start_panel records the tween
 * endpoints that on_view and on_disappear later swap between.
 */
using UnityEngine;
using System.Collections.Generic;
using FenteRio;

public class ui_panel_lobby_bottom_right : ui_panel_base
{
    /// <summary>
    /// Optional callback that finish runs just before the base class finishes; when it is null,
    /// nothing extra runs.
    /// </summary>
    public query_empty _query;
    public GameObject _icn_guide_1_new;
    public GameObject _icn_guide_2_new;
    public GameObject _icn_adventure_new;

    /// <summary>
    /// Completion icons, shown by update_guide_mission only when the matching guide quest's
    /// progress has reached its goal.
    /// </summary>
    public GameObject _icn_guide_1_com;
    public GameObject _icn_guide_2_com;

    /// <summary>
    /// This button pair is swapped by change_appear and change_disappear after the slide tweens
    /// finish, so exactly one of the two is active after either handler runs.
    /// </summary>
    public GameObject _obj_btn_disappear;
    public GameObject _obj_btn_appear;

    public UILabel _lbl_adventure;
    public UILabel _lbl_guide_1;
    public UILabel _lbl_guide_2;
    public UILabel _lbl_guide_3;
    public UIButton _btn_guide_1;
    public UIButton _btn_guide_2;
    public UIButton _btn_guide_3;
    public UISprite _sp_guide_1;
    public UISprite _sp_guide_2;
    public UISprite _sp_guide_3;
    /// <summary>
    /// Tutorial anchors for indices 0 to 3, and for any index above 10; indices 4 to 10 resolve to
    /// mgr_gui title objects instead.
    /// </summary>
    public List<Transform> _list_trsTutorialUnit;

    /// <summary>
    /// Set only by update_guide_mission and false until it first runs. While false, the guide
    /// buttons take their not-yet-claimable path.
    /// </summary>
    bool _com_guide_1 = false;
    bool _com_guide_2 = false;
    /// <summary>
    /// Holds the last response handler passed to send_mission_select_req by the mission buttons.
    /// </summary>
    web.on_req__callback _callback = null;
    /// <summary>
    /// Tutorial step indices that get_ui_tf_by_index understands; values 0 to 3 use this panel's
    /// own list and 4 to 10 use mgr_gui title objects.
    /// </summary>
    enum INX_TUTORIAL
    {
        INX_ADVENTURE           = 0,
        INX_MISSION             = 1,
        INX_DAILYMISSION        = 2,
        INX_SPECIALMISSION      = 3,
        INX_CASTLE              = 4,
        INX_GUILD               = 5,
        INX_GROUND              = 6,
        INX_CRUSADER            = 7,
        INX_TRAIN               = 8,
        INX_ARENA               = 9,
        INX_WEELKY              = 10,
    }

    /// <summary>
    /// Overwritten with 11 by start_panel before the depth is applied.
    /// </summary>
    public int _depth = -1;
    /// <summary>
    /// Difficulty read from PlayerPrefs, raised to at least 1 and cast to e_dungeon_difficulty.
    /// </summary>
    int _diff_dungeon = 1;

    void Awake()
    {

    }

    void Start()
    {
        // The VIP purchase refresh runs only when both the web singleton and its user info exist.
        if ((null != web.singleton) && (web.singleton._user_info != null))
            web.singleton._user_info.refresh_vip_purchase();



        web.on_req__callback l_handler_refresh_vip_purchase = lobby_ui_refresh;

        // Becomes true when mail info is loaded but its list is empty, or when no mail info is
        // loaded and the lobby new-info flag reports no new mail; a loaded mail info whose list is
        // null leaves it false.
        bool _bFirstCheckMail = false;
        if (web.singleton._user_info._mail_info != null)
        {
            List<st_mail> l_list_mail = web.singleton._user_info._mail_info.get_mail_list();
            if (l_list_mail != null)
            {
                if (l_list_mail.Count <= 0)
                {
                    _bFirstCheckMail = true;
                }
            }

        }
        else if (false == web.singleton._user_info._lobby_ui_new_info._b_Newmail)
        {
            _bFirstCheckMail = true;
        }


        //왼쪽 밑 가이드는 일단 꺼놓는다.
        _icn_guide_1_com.SetActive(false);
        _icn_guide_2_com.SetActive(false);
        // The adventure new badge starts hidden, and this class never turns it back on.
        _icn_adventure_new.SetActive(false);
        set_text();


        // Passes the mail flag computed above and hands lobby_ui_refresh to the manager, wrapped
        // in query_parameters, as the call to run afterwards.
        mgr_notice_point.singleton.refresh_notice_point_data_from_server_with_mail(_bFirstCheckMail, new query_parameters(lobby_ui_refresh));
    }

    void Update()
    {
    }

    /// <summary>
    /// Ignores its parameters. It stops when the shop has no special-purchase promote list (null);
    /// otherwise it asks user info to update the guide quests.
    /// </summary>
    public void lobby_ui_refresh(params System.Object[] p_parameters)
    {
        List<FenteRio.shop_info.st_promote> l_list_special_purchase = web.singleton._user_info._shop_info.get_special_purchase_promote_type();

        if (l_list_special_purchase == null)
        {
            return;
        }

        web.singleton._user_info.update_guide_quest();

    }

    /// <summary>
    /// Called again through reset_text, so a language change re-reads the adventure caption.
    /// </summary>
    void set_text()
    {
        _lbl_adventure.text = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ADVENTURE);
    }

    /// <summary>
    /// Builds "(progress/goal)" plus the achievement text on a second line; for example, progress 3
    /// with goal 5 gives "(3/5)" followed by the text. A missing mission shows progress 0, and a
    /// missing achievement entry returns an empty string.
    /// </summary>
    string get_guide_str(int p_id)
    {
        uint l_progress_val = 0;

        st_mission_info l_if = web.singleton._user_info.find_mission(p_id);
        if (l_if != null)
        {
            l_progress_val = l_if._progress_value;
        }

        info_achieve l_if_ach = table_achieve.singleton.find_info(p_id);

        if (l_if_ach != null)
        {
            return
                string.Format("({0}/{1})\n{2}"
                                , l_progress_val
                                , l_if_ach.info_goal
                                , table_string.singleton.get_string_by_key(l_if_ach.info_str_id)
                                );
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns true only when the mission exists in user info, the achievement entry exists, and
    /// progress is at least the goal; progress 5 with goal 5 is true, and 4 with goal 5 is false.
    /// </summary>
    bool check_possibe_reward(int p_id)
    {
        uint l_progress_val = 0;

        st_mission_info l_if = web.singleton._user_info.find_mission(p_id);
        if (l_if == null)
            return false;

        l_progress_val = l_if._progress_value;

        info_achieve l_if_ach = table_achieve.singleton.find_info(p_id);
        if (l_if_ach == null)
            return false;

        if (l_progress_val >= l_if_ach.info_goal)
            return true;

        return false;
    }

    /// <summary>
    /// Refreshes all three guide labels and the completion flags. The third label tries the stored
    /// difficulty first and then one level lower.
    /// </summary>
    public void update_guide_mission()
    {
        // Padding added to each label width to size its backing sprite; a label 200 wide gets a
        // sprite 214 wide.
        int _distance = 14;

        int _qid_1 = web.singleton._user_info._guide_quest_1;
        int _qid_2 = web.singleton._user_info._guide_quest_2;

        // A quest ID of 0 means no guide quest, so that label, sprite, icon and flag keep their
        // previous state.
        if (_qid_1 != 0)
        {
            _lbl_guide_1.text = get_guide_str(_qid_1);
            _sp_guide_1.width = _lbl_guide_1.width + _distance;

            _com_guide_1 = check_possibe_reward(_qid_1);
            if (_com_guide_1)
                _icn_guide_1_com.SetActive(true);

            else
                _icn_guide_1_com.SetActive(false);
        }
        if (_qid_2 != 0)
        {
            _lbl_guide_2.text = get_guide_str(_qid_2);
            _sp_guide_2.width = _lbl_guide_2.width + _distance;

            _com_guide_2 = check_possibe_reward(_qid_2);
            if (_com_guide_2)
                _icn_guide_2_com.SetActive(true);
            else
                _icn_guide_2_com.SetActive(false);
        }

        // GetInt returns 0 when the key is missing, which the clamp below turns into difficulty 1.
        _diff_dungeon = PlayerPrefs.GetInt("DiffPlayedRepeatDungeon");
        if (_diff_dungeon <= 0)
        {
            _diff_dungeon = 1;
        }

        // Finds the smallest unlocked act first, then the smallest unlocked map inside that act; a
        // map index of -1 means nothing was found at this difficulty.
        int _act_index_dungeon = util_dungeon.get_smallest_unlocked_dungeon_act_index((e_dungeon_difficulty)_diff_dungeon);
        int _map_index_dungeon = util_dungeon.get_smallest_unlocked_dungeon_map_index(_act_index_dungeon, (e_dungeon_difficulty)_diff_dungeon);

        if (_map_index_dungeon != -1)
        {
            string l_sz_coding = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ADVENTURE_START);
            // Act and map indices are zero-based, so act 0 with map 2 is shown as "(1-3)".
            _lbl_guide_3.text = string.Format("({0}-{1})\n{2}", (_act_index_dungeon + 1), (_map_index_dungeon + 1), l_sz_coding);
            _sp_guide_3.width = _lbl_guide_3.width + _distance;
        }
        else
        {
            // Retries one difficulty lower; a stored 3 that finds no map retries at 2, while
            // difficulty 1 simply retries itself.
            if (_diff_dungeon > 1)
            {
                _diff_dungeon--;
            }

            _act_index_dungeon = util_dungeon.get_smallest_unlocked_dungeon_act_index((e_dungeon_difficulty)_diff_dungeon);
            _map_index_dungeon = util_dungeon.get_smallest_unlocked_dungeon_map_index(_act_index_dungeon, (e_dungeon_difficulty)_diff_dungeon);

            if (_map_index_dungeon != -1)
            {
                string l_sz_coding = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.ADVENTURE_START);
                _lbl_guide_3.text = string.Format("({0}-{1})\n{2}", (_act_index_dungeon + 1), (_map_index_dungeon + 1), l_sz_coding);
                _sp_guide_3.width = _lbl_guide_3.width + _distance;
            }
            else
            {
                // With no map at either difficulty the third guide button is hidden, and nothing
                // in this class shows it again.
                _btn_guide_3.gameObject.SetActive(false);
            }
        }
    }

    public void on_adventure() //던전버튼
    {
        int l_curr_depth = mgr_gui.singleton.get_popup_depth_normal();
    }

    /// <summary>
    /// The daily panel is opened from show_Daily, which runs as the handler of the mission select
    /// request.
    /// </summary>
    public void on_daily_mission()
    {
        _callback = this.show_Daily;
        web.singleton.send_mission_select_req(_callback);
    }

    /// <summary>
    /// Asks mgr_gui to finish the lobby right-group panels except the daily achievement one.
    /// </summary>
    void show_Daily(params System.Object[] parameter)
    {
        mgr_gui.singleton.request_finish_lobby_right_group_except(mgr_gui.e_ui_panel_type.achieve_daily);
    }

    public void on_mission()
    {
        _callback = this.show_Achieve;
        web.singleton.send_mission_select_req(_callback);
    }

    void show_Achieve(params System.Object[] parameter)
    {
        mgr_gui.singleton.request_finish_lobby_right_group_except(mgr_gui.e_ui_panel_type.achieve);
    }

    /// <summary>
    /// show_Special targets the same achieve_daily panel type as show_Daily.
    /// </summary>
    public void on_special_mission()
    {
        _callback = this.show_Special;
        web.singleton.send_mission_select_req(_callback);
    }

    /// <summary>
    /// When the reward is claimable, opens the daily or the regular achievement list depending on
    /// which achievement table holds the quest ID. Otherwise only a daily quest is passed on to
    /// move_content.
    /// </summary>
    public void on_guide_1()
    {
        // Guards against re-entry while mgr_gui's shared button click lock is held.
        if (mgr_gui.singleton.is_button_click_lock())
            return;

        mgr_gui.singleton.set_button_lock_click(true);

        int l_guide_mission_id_1 = web.singleton._user_info._guide_quest_1;

        if (_com_guide_1)
        {
            if (table_achieve.singleton._dic_daily_info.ContainsKey(l_guide_mission_id_1))
                on_daily_mission();
            else if (table_achieve.singleton._dic_con_info.ContainsKey(l_guide_mission_id_1))
                on_mission();


            // The lock is released as soon as the request is sent, so it covers this call only,
            // not the server round trip.
            mgr_gui.singleton.set_button_lock_click(false);
            return;
        }

        if (table_achieve.singleton._dic_daily_info.ContainsKey(l_guide_mission_id_1))
        {
            info_achieve l_if_ach = table_achieve.singleton.find_info(l_guide_mission_id_1);
            move_content(l_if_ach);
        }



        mgr_gui.singleton.set_button_lock_click(false);
    }

    #region on_guide_2()
    /// <summary>
    /// When claimable, opens the achievement list only if the ID is in the regular achievement
    /// table; when not claimable, it always opens it.
    /// </summary>
    public void on_guide_2()
    {
        if (mgr_gui.singleton.is_button_click_lock())
            return;

        mgr_gui.singleton.set_button_lock_click(true);
        int l_guide_mission_id_2 = web.singleton._user_info._guide_quest_2;
        
        if (_com_guide_2)
        {
            if (table_achieve.singleton._dic_con_info.ContainsKey(l_guide_mission_id_2))
                on_mission();


            mgr_gui.singleton.set_button_lock_click(false);
            return;
        }

        on_mission();

        mgr_gui.singleton.set_button_lock_click(false);
    }
    #endregion

    #region move_content()
    void move_content(info_achieve if_ach)
    {
    }
    #endregion
    void show_Special(params System.Object[] parameter)
    {
        mgr_gui.singleton.request_finish_lobby_right_group_except(mgr_gui.e_ui_panel_type.achieve_daily);
    }

    /// <summary>
    /// Uses the same click lock guard as the other guide buttons, then hands off to
    /// request_dungeon_ready.
    /// </summary>
    public void on_guide_3()
    {
        if (mgr_gui.singleton.is_button_click_lock())
            return;
        mgr_gui.singleton.set_button_lock_click(true);
        request_dungeon_ready();
    }

    public void request_dungeon_ready()
    {
    }
    #region INPUT, BUTTON
    /// <summary>
    /// Holds the input manager's _lock while the button is pressed; on_release clears it. Both skip
    /// when no input manager exists.
    /// </summary>
    public void on_press()
    {
        if (null != mgr_input.singleton)
            mgr_input.singleton._lock = true;
    }

    public void on_release()
    {
        if (null != mgr_input.singleton)
            mgr_input.singleton._lock = false;

        
    }

    /// <summary>
    /// Plays the position tween backwards, from _v_to to _v_from, with the end easing;
    /// change_appear runs when it finishes.
    /// </summary>
    public void on_disappear()
    {
        //View_Tween_U
        m_tw_end_pos.method = _tw_e_method;

        // The finish handler is looked up by method name on this GameObject, so renaming
        // change_appear breaks the call without any compile error.
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "change_appear";

        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;

        // Resetting before enabling restarts the tween from its new from point, even if an earlier
        // slide was still in progress.
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    /// <summary>
    /// The reverse of on_disappear: plays from _v_from to _v_to with the start easing, and
    /// change_disappear runs at the end.
    /// </summary>
    public void on_view()       
    {
        Debug.Log("appear_bl");

        //View_Tween_D
        m_tw_end_pos.method = _tw_s_method;

        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "change_disappear";

        m_tw_end_pos.from = _v_from;
        m_tw_end_pos.to = _v_to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    /// <summary>
    /// Runs after the hide slide: shows the appear button and stops the bottom-left coroutine kept
    /// by mgr_gui.
    /// </summary>
    public void change_appear()
    {
        Debug.Log("change_appear_bl");

        _obj_btn_disappear.SetActive(false);
        _obj_btn_appear.SetActive(true);
        mgr_gui.singleton.StopCo_BottomLeftUI();
    }

    /// <summary>
    /// Runs after the show slide: shows the disappear button and restarts the bottom-left
    /// coroutine.
    /// </summary>
    public void change_disappear()
    {
        Debug.Log("chage_disappear_bl");

        _obj_btn_disappear.SetActive(true);
        _obj_btn_appear.SetActive(false);
        mgr_gui.singleton.StartCo_BottomLeftUI();
    }
    #endregion INPUT, BUTTON

    /// <summary>
    /// Every path ends in a single finish call; the null checks only pick which return is taken.
    /// </summary>
    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        finish();
    }

    /// <summary>
    /// Applies depth 11 and registers this panel as mgr_gui._pl_lobby_br. If either tween is
    /// missing it finishes at once; otherwise it slides in and calls start when done.
    /// </summary>
    public override void start_panel()
    {
        _depth = 11;

        mgr_gui.adjust_depth(this.gameObject, _depth);

        // Registration comes before the tween checks, so even a panel that finishes immediately is
        // recorded in mgr_gui.
        mgr_gui.singleton._pl_lobby_br = this;

        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        //View_Tween
        m_tw_end_pos.method = _tw_s_method;

        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "start";

        // Captures the authored endpoints before any slide runs, because on_view and on_disappear
        // overwrite from and to afterwards.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;

        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        base.start();
    }

    public override void request_finish()
    {

        if (null != mgr_gui.singleton)
        {
        }

        base.request_finish();
    }

    public override void finish()
    {
        if (mgr_gui.singleton != null)
        {
        }

        // The callback runs before base.finish, so it sees the panel before the base class
        // completes its teardown.
        if (null != _query)
            _query();

        base.finish();
    }

    #region UI_Tutorial
    public override void reset_text()
    {
        set_text();
    }
    /// <summary>
    /// Returns null for a null or empty list even for indices 4 to 10, which do not read the list.
    /// </summary>
    public override Transform get_ui_tf_by_index(int p_idx)
    {
        if (null == _list_trsTutorialUnit)
            return null;

        if (0 >= _list_trsTutorialUnit.Count)
            return null;

        // Maps each step to a title slot: 4 to slot 4, 5 to 1, 6 to 9, 7 to 5, 8 to 8, 9 to 6
        // (null-checked) and 10 to 7. Indices above 10 fall through to the list lookup.
        if (p_idx > (int)INX_TUTORIAL.INX_SPECIALMISSION)
        {
            switch (p_idx)
            {
                case (int)INX_TUTORIAL.INX_CASTLE:
                    {
                        return mgr_gui.singleton._list_title_obj[4].transform;
                    }
                case (int)INX_TUTORIAL.INX_GUILD:
                    {
                        return mgr_gui.singleton._list_title_obj[1].transform;
                    }
                case (int)INX_TUTORIAL.INX_GROUND:
                    {
                        return mgr_gui.singleton._list_title_obj[9].transform;
                    }
                case (int)INX_TUTORIAL.INX_CRUSADER:
                    {
                        return mgr_gui.singleton._list_title_obj[5].transform;
                    }
                case (int)INX_TUTORIAL.INX_TRAIN:
                    {
                        return mgr_gui.singleton._list_title_obj[8].transform;
                    }
                case (int)INX_TUTORIAL.INX_ARENA:
                    {
                        if (null == mgr_gui.singleton._list_title_obj[6])
                            return null;

                        return mgr_gui.singleton._list_title_obj[6].transform;
                    }
                case (int)INX_TUTORIAL.INX_WEELKY:
                    {
                        return mgr_gui.singleton._list_title_obj[7].transform;
                    }
            }
        }

        // Indices past the end of the list give null instead of throwing.
        if (_list_trsTutorialUnit.Count <= p_idx)
            return null;

        if (null != _list_trsTutorialUnit[p_idx])
            return _list_trsTutorialUnit[p_idx];

        return null;
    }
    public override void apply_ui_by_index(int p_idx)
    {

        INX_TUTORIAL l_et = (INX_TUTORIAL)p_idx;
    }
    #endregion UI_Tutorial


    public override string type()
    {
        return type_name();
    }

    /// <summary>
    /// Static, so callers can get the panel key without an instance; type returns the same string.
    /// </summary>
    public static string type_name()
    {
        return ("pl_lobby_bottom_right");
    }
}
