/*
 * Connects to the web server after login, then sends the player either to the tutorial prologue or
 * to the base scene. start_panel registers the panel in mgr_gui._pl_connect_web, shows a
 * processing message and calls start. start either completes at once in single mode or calls
 * connect_web with an ID chosen by the native login method. set_base_data copies web and native
 * login data into the self user and creates the player's own obj_control. finish reads quest
 * progress and then either starts the first sequence quest through a web request, answered by
 * on_quest_start_req, or requests the base scene with post_process run on completion.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ui_panel_connect_web : ui_panel_base
{
    public GameObject m_btn_enter;
    public UIInput m_input_id;
    public UIInput m_input_pw;
    public UIToggle m_cb_account;

    public string _str_id;
    private string _str_pw;

    // private
    private float m_f_timer = 5000.0f;
    /// <summary>
    /// Seconds between ES connection checks made by coroutine_update_server.
    /// </summary>
    public float m_f_retry = 20.0f;

    private st_prefs_account m_st_prefs_account;

    public UILabel m_lbl_explain;

    public int m_msg_index = -1;

    public string _id = string.Empty;
    public string _pw = string.Empty;


    private void Awake()
    {
    }
    private void Start()
    {
    }


    // connection retry
    private IEnumerator coroutine_update_server()
    {
        // Checks first and then waits, so attempts run at once and then every m_f_retry seconds
        // until the coroutine stops.
        while (true)
        {
            update_connect_server();
            yield return new WaitForSeconds(m_f_retry);
        }
    }
    public void start_coroutine_server()
    {
        StartCoroutine(coroutine_update_server());
    }

    private void update_connect_server()
    {
        if (null != mgr_network.singleton && false == mgr_network.singleton.is_es_connected())
        {
            if (mgr_loader.singleton.m_b_kakao || mgr_loader.singleton.m_b_facebook)
            {
                mgr_network.singleton.connect_es(mgr_wrap_native.singleton._login._id);
            }
            else
            {
                mgr_network.singleton.connect_es(string.Empty);
            }
        }
    }
    public void try_reconnect_es()
    {
        // 이미 연결 되었다면 실패 할 수 있다
        if (null != mgr_network.singleton)
        {
            if (!mgr_network.singleton.is_es_connected())
            {
                Debug.Log("ui_login : show msg");
            }
        }
    }

    private void OnEnable()
    {
    }

    private void send_auth_req()
    {
        Debug.Log("ui_login : send_auth_req()");

        if(m_input_id && m_input_pw)
        {
            string id = NGUITools.StripSymbols(m_input_id.text);
            if(!System.String.IsNullOrEmpty(id))
            {
                Debug.Log("ui_login : send_auth_req m_input_id: " + id);
                _str_id = id;
            }
            else
            {
                return;
            }

            id = NGUITools.StripSymbols(m_input_pw.text);
            if (!System.String.IsNullOrEmpty(id))
            {
                Debug.Log("ui_login : send_auth_req m_input_pw set");
                _str_pw = id;
            }
            else
            {
                return;
            }
        }
        else
        {
            Debug.Log("ui_login : send_auth_req() m_input_id && m_input_pw null ");
            return;
        }

        // Reached only when both inputs exist and both are non-empty after symbol stripping. The
        // sent values are then saved with auto-access on.
        mgr_wrap_net.singleton.send_auth_req(_str_id, _str_pw);

        m_st_prefs_account._b_auto_access = true;
        m_st_prefs_account._id = _str_id;
        m_st_prefs_account._pwd = _str_pw;

        mgr_network.singleton.network.save_st_prefs_account(m_st_prefs_account);
    }

    public void on_check()
    {
        m_st_prefs_account._b_auto_access = m_cb_account.isChecked;
    }
    public void load_pref_account()
    {
        m_st_prefs_account = mgr_network.singleton.network.load_st_prefs_account();
        if(m_st_prefs_account._b_auto_access)
        {
            m_input_id.text = m_st_prefs_account._id;
            m_input_pw.text = m_st_prefs_account._pwd;
            
            if(m_input_id.text == string.Empty)
            {
                m_input_id.text = "test";
                m_input_pw.text = "2580";
            }
        }

        if(null != m_cb_account)
        {
            m_cb_account.isChecked = m_st_prefs_account._b_auto_access;
        }
    }

    public void on_load_table()
    {
        Debug.Log("ui_panel_connect_web on_load_table");
        // The panel is closed first, so mgr_gui no longer points at it when the table-load panel
        // is created and started.
        request_finish();
        GameObject go = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_load_table", e_ui_anchor._e_center);
        if (null != go)
        {
            ui_panel_load_table pl = go.GetComponent<ui_panel_load_table>();
            if (null != pl)
            {
                pl.start_panel();
            }
        }
    }
    public void on_connect_gs()
    {
        request_finish();

        GameObject go = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_connect_gs", e_ui_anchor._e_center);
        if (null != go)
        {
            ui_panel_connect_gs pl = go.GetComponent<ui_panel_connect_gs>();
            if (null != pl)
            {
                pl.start_panel();
            }
        }
    }


    public void set_base_data()
    {
        // In single mode the copy is skipped and the self user's existing fields are used as they
        // are.
        if (false == mgr_network.singleton._b_single)
        {
            Debug.Log("_userid " + FenteRio.web.singleton._user_info._aid);
            Debug.Log("coin " + FenteRio.web.singleton._user_info._cash + ",   gold " + FenteRio.web.singleton._user_info._coin);
            // The account ID comes from the web user info, while the name, profile image and
            // status flags come from the native login.
            mgr_msg_process.singleton._self_user._aid = FenteRio.web.singleton._user_info._aid;

            mgr_msg_process.singleton._self_user._account_name = mgr_wrap_native.singleton._login._nickname;
            mgr_msg_process.singleton._self_user._profile_image_url = mgr_wrap_native.singleton._login._profile_image_url;
            mgr_msg_process.singleton._self_user._dw_tx_event = mgr_wrap_native.singleton._login._dw_tx_event;
            mgr_msg_process.singleton._self_user._b_error = mgr_wrap_native.singleton._login._b_error;
            mgr_msg_process.singleton._self_user._b_complete = mgr_wrap_native.singleton._login._b_complete;
        }

        // The control is created at the origin under the game root, keyed by the self user's _id.
        // If creation returns null, no self control is set, but the panel still closes.
        obj_control obj = mgr_obj.singleton.create_obj_control(mgr_msg_process.singleton._self_user._id, Vector3.zero, Quaternion.identity, mgr_obj.singleton._root_game);
        if (null != obj)
        {
            obj._type = e_ctl_type._e_char;
            // The user data is copied first, then the object is marked as a character and as self,
            // and registered as mgr_obj's self control.
            obj._sto_user.copy(mgr_msg_process.singleton._self_user);
            obj._b_self = true;
            mgr_obj.singleton.set_self_control(obj);
        }

        request_finish();
    }

    private void post_process()
    {
        // Picks the loader query to run on scene completion from the lobby type, then finishes
        // through the base class, skipping this class's own finish logic.
        if (mgr_gui.singleton._lobby_type == e_lobby_type.lobby_3d)
        {
            mgr_loader.singleton._query_compl = mgr_loader.singleton.query_scene_pl_main_lobby3d;
        }
        else
        {
            mgr_loader.singleton._query_compl = mgr_loader.singleton.query_scene_pl_main;
        }
        base.finish();
    }

    private void request__quest_start__tutorial()
    {
        // Requests a start of the current sequence quest index, passing 10.0f as the wait time,
        // and routes the reply to on_quest_start_req.
        int req_seq_quest_index = mgr_quest.singleton._seq_quest;
        FenteRio.web.singleton.request_quest_start_with_wait_time(req_seq_quest_index, 10.0f, on_quest_start_req);
    }

    public void on_quest_start_req(object[] p_parameters)
    {
        // Any server-response wait popup is closed before the result is handled.
        if (true == mgr_gui.singleton.get_server_response_wait_popup_created())
        {
            mgr_gui.singleton.request_finish_server_response_wait_popup();
        }

        bool isSuccess = true;

        // The first parameter is the success flag. On false, a warning is reported and a failure
        // message is shown instead of advancing the quest sequence.
        bool isReqOk = (bool)p_parameters[0];
        if (false == isReqOk)
        {
            log_reporter.ReportWarning_server_res("on_quest_start_req. faild.");
            isSuccess = false;
        }

        if (isSuccess)
        {
            mgr_quest.singleton.request_quest_next_seq();
        }
        else
        {
            mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, get_coding_string.common.msg_fail_to_start_prologue(), e_ui_msg._e_ok, null);
        }
    }

    override public void start_panel()
    {
        mgr_gui.singleton._pl_connect_web = this;

        if(null != m_lbl_explain)
        {
            m_lbl_explain.text = table_string.singleton.get_string_by_key(2069);
        }

        // A processing message with no text and no buttons is shown before the connection starts.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null);
        start();
    }

    override public void start()
    {
        // Single mode skips the web connection and marks it complete directly.
        if (mgr_network.singleton._b_single)
        {
            mgr_gui.singleton.complete_connect_web_server();
            base.start();
            return;
        }

        int method = mgr_wrap_native.singleton._login._method;
        // Methods 0 and 1 connect with an empty ID, and methods 2 and 3 with the native login ID.
        // Any other value makes no connect_web call, but base.start still runs.
        if (method == 0 || method == 1)
        {
            mgr_network.singleton.connect_web(string.Empty, null);
        }
        else if (method == 2)
        {
            // kakao
            mgr_network.singleton.connect_web(mgr_wrap_native.singleton._login._id, null);
        }
        else if (method == 3)
        {
            // facebook
            mgr_network.singleton.connect_web(mgr_wrap_native.singleton._login._id, null);
        }


        base.start();
    }
    override public void request_finish()
    {
        mgr_gui.singleton._pl_connect_web = null;
        base.request_finish();
    }
    override public void end_panel()
    {
        finish();
    }
    override public void finish()
    {
        // Ad-plugin user data is set only when web user info exists. The friend count is the
        // number of in-game buddy IDs.
        if (null != FenteRio.web.singleton && null != FenteRio.web.singleton._user_info)
        {
            mgr_ad_plugin.singleton.set_user(mgr_wrap_native.singleton._login._id);
            List<string> list_friend = FenteRio.web.singleton._user_info._st_buddy_infos.get_aid_list(FenteRio.st_buddy.e_type.e_ingame);
            if (null != list_friend)
            {
                mgr_ad_plugin.singleton.set_user_friend_count(list_friend.Count);
            }
        }

        // The camera return on the scene database runs only when the entered-scene value is
        // positive and the database object exists.
        if (0 < mgr_loader.singleton._enter_scene)
        {
            if (null != mgr_loader.singleton._db_scene)
            {
                mgr_loader.singleton._db_scene.return_cam_prod();
            }
        }

        bool needSceneMoveAfterQuestComp = false;

        if (false == mgr_network.singleton._b_single)
        {
            // Quest indices are read from the web only outside single mode. In single mode the
            // values already held in mgr_quest are kept.
            FenteRio.quest_info quest_info = FenteRio.web.singleton._user_info.get_quest_info();
            mgr_quest.singleton._seq_quest = (int)quest_info._epic_idx;
            mgr_quest.singleton._tut_quest = (int)quest_info._tutorial_idx;
        }
        mgr_quest.singleton._check_first_tut = true;

        // When the first sequence quest is current, the prologue path is chosen and the prologue
        // lock is set.
        if (mgr_quest.singleton.is_first_seq_quest())
        {
            needSceneMoveAfterQuestComp = true;

            // 프롤로그를 실행 시킬것이므로 여기서만큼은 lock을 걸어준다.
            mgr_quest.singleton._lock_prolog = true;
        }

        if (needSceneMoveAfterQuestComp)
        {
            // Avatars and inventory are built from user info only once. _test_create_avatar stays
            // true afterwards, so later calls skip this step even if no self control was found.
            if (false == mgr_obj.singleton._test_create_avatar)
            {
                obj_control csc_self = mgr_obj.singleton.get_self_control();
                if (null != csc_self)
                {
                    csc_self.create_avatars_and_inven_from_user_info();
                }
                mgr_obj.singleton._test_create_avatar = true;
            }

            request__quest_start__tutorial();

            base.finish();
        }
        else
        {
            // Otherwise the base scene is requested, and post_process runs on completion to set
            // the next query and finish through the base class.
            mgr_loader.singleton.request_next_scene(mgr_loader.singleton._base_scene, null, post_process);
        }
    }
}
