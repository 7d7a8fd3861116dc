//
using System;

using UnityEngine;

/// <summary>
/// Enter-game panel. It shows the login widgets, reacts to comma-separated login event strings,
/// picks a default server group for the start widgets, and opens the follow-up panels. While it is
/// active it is registered in mgr_gui.singleton._pl_enter_game, and request_finish clears that
/// reference.
/// </summary>
public class ui_panel_enter_game : ui_panel_base
{
    public GameObject						m_ui_guest_login;
    public GameObject						m_ui_login;
    public GameObject						m_ui_login_ios;
    public GameObject						m_ui_start;
    public GameObject						m_ui_sel_server;
    public GameObject						m_ui_frame;
    public UILabel							m_lbl_guest_login;
    public UILabel							m_lbl_kakao_login;
    public UILabel							m_lbl_kakao_login_ios;
    public UILabel							m_lbl_start;
    public UILabel							_lbl_preserver;
    public UILabel							_lbl_cap_change;

    public bool								m_b_init_start				= false;

    public bool								m_b_show_notice				= false;
    /// <summary>
    /// Set to true by on_kakao_message whenever any message arrives, whatever its type.
    /// </summary>
    public bool								m_b_kakao_msg				= false;
    public bool								m_b_show_temsofuse			= false;
    /// <summary>
    /// Becomes true only on the login-complete message, just before the server-connection panel is
    /// opened.
    /// </summary>
    public bool								m_login_complete			= false;

    public GameObject						_ui_top_layer;

    /// <summary>
    /// Disabled in on_select_process, so once the panel starts closing this collider no longer
    /// receives input.
    /// </summary>
    public Collider							_col_enter;

    /// <summary>
    /// Only _e_start is assigned in this class, in on_select_process. finish___old compares
    /// _e_process against it.
    /// </summary>
    enum e_process_eg
    {
        _e_start,
        _e_tutorial,
        _e_max
    }

    /// <summary>
    /// Set true by finish___old when the first sequence quest is pending. It chooses between
    /// starting the tutorial quest and loading the base scene.
    /// </summary>
    bool									_b_first;
    e_process_eg							_e_process;

//---------------------------------------------------------------------------------------------------
    void Awake()
    {
        // Both login roots start hidden. They appear only through show_login, which turns on just
        // the non-iOS root.
        if(m_ui_login != null) m_ui_login.SetActive(false);
        if(m_ui_login_ios != null) m_ui_login_ios.SetActive(false);

        if(null != mgr_loader.singleton)
        {
            // Clears any guest-login flag left from an earlier entry. ok_guest_login sets it again
            // only after the player confirms.
            mgr_loader.singleton.m_b_guest_login = false;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        
    }
//---------------------------------------------------------------------------------------------------
    public void on_log_out()
    {
        if(mgr_loader.singleton.m_b_kakao == true)
        {
        }
    }

	public void on_guest_login()
	{
		// Shows an OK/Cancel message. On OK the message box calls "ok_guest_login" by name on this
		// gameObject, so that string must match the method name below.
		mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_normal, "msg_explain_guest_login", e_ui_msg._e_ok_cancel, gameObject, "ok_guest_login");
	}

	public void ok_guest_login()
	{
		// The panel is finished first, which clears the mgr_gui reference. Then the guest flag is
		// set and the loader is asked for the next scene with -1 as it stands.
		request_finish();
        mgr_loader.singleton.m_b_guest_login = true;
		mgr_loader.singleton.request_next_scene(-1);
	}

    public void on_log_in()
    {
        call_login();

        // After the login call both login roots are hidden, whichever platform root was visible.
        if(m_ui_login != null) m_ui_login.SetActive(false);
        if(m_ui_login_ios != null) m_ui_login_ios.SetActive(false);
    }

    public void show_login()
    {
        // Only the non-iOS root is shown here. hide_login hides both roots.
        if(null != m_ui_login)
        {
            m_ui_login.SetActive(true);
        }
    }

    public void hide_login()
    {
        if (m_ui_login != null) m_ui_login.SetActive(false);
        if (m_ui_login_ios != null) m_ui_login_ios.SetActive(false);
    }

    public void show_tems_of_use()
    {
        Debug.Log("--------show_tems_of_use");

        // Creates the terms panel from its resource path at the centre anchor. If the prefab or
        // its component is missing, the method returns quietly and no terms are shown.
        GameObject ui_obj = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_terms_of_use" , e_ui_anchor._e_center );
        if ( null == ui_obj )
            return;

        ui_panel_termsofuse panel = ui_obj.GetComponent< ui_panel_termsofuse >();
        if ( null == panel )
            return;

        panel.start_panel();
    }

    /// <summary>
    /// Reached from start() when the loader's post-load event is a guest logout. It reopens login
    /// and then the terms panel.
    /// </summary>
    public void complete_guest_logout()
    {
        show_login();
        show_tems_of_use();
    }

    /// <summary>
    /// The first comma-separated field names the event, and later fields carry data. The
    /// invalid-token, logout-complete and unregister-complete events all reopen login plus the
    /// terms panel. Login-complete hides login and opens the server-connection panel.
    /// </summary>
    public void on_kakao_message( string p_msg )
    {
        // ","[0] is the char ',', so the message is split on every comma. For example,
        // "evt_error,-13030" gives the type "evt_error" and the code "-13030".
        string[] sp_msg = p_msg.Split( ","[0] );

        string type = sp_msg[0];

        m_b_kakao_msg = true;

        if(type == "evt_token_valid")
        {
        }
        else if(type == "evt_token_invalid")
        {
            show_login();
            show_tems_of_use();
        }
        else if(type == "evt_login_complete")
        {
            hide_login();

            m_login_complete = true;

            on_connect_game_server();
        }
        else if(type == "evt_logout_complete")
        {
            show_login();
            show_tems_of_use();
        }
        else if(type == "evt_unregister_complete")
        {
            show_login();
            show_tems_of_use();
        }
        else if(type == "evt_friend_complete")
        {
        }
        else if(type == "evt_error")
        {
            int error_num = 0;
            // If the second field is not a number, TryParse leaves error_num at 0. An unparseable
            // code therefore takes the case 0 path and reopens login.
            Int32.TryParse(sp_msg[1], out error_num);

            switch(error_num)
            {
                case 0: // token error

                    show_login();
                    break;

                // This code is recognised but produces no UI change.
                case -13030: // Friend does not exist.

                    break;
            }
        }
    }

    public void on_connect_game_server()
    {
        // connect game server
		GameObject obj = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_connect_server" , e_ui_anchor._e_center);
		// If the panel cannot be created or lacks its component, nothing is started and no error
		// is shown. The same pattern is used by on_connect_sns, on_lobby_main and
		// on_connect_web_server.
		if(null != obj)
		{
			Debug.Log( "on_connect_game_server ------------------------show_title 1" );

			ui_panel_connect_server panel = obj.GetComponent<ui_panel_connect_server>();

			if(null != panel)
			{
				panel.start_panel();
			}
		}
    }

    public void on_connect_sns()
    {
		//--------------------------------
		// show title
		GameObject obj = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_connect_sns" , e_ui_anchor._e_center);
		if(null != obj)
		{
			ui_panel_connect_sns panel = obj.GetComponent<ui_panel_connect_sns>();

			if(null != panel)
			{
				panel.start_panel();
			}
		}
    }

    public void on_lobby_main()
    {
		// 로비 실행
		GameObject obj = mgr_gui.singleton.create_ui(44000000, e_ui_anchor._e_center);
		if(null != obj)
		{
			ui_panel_main panel = obj.GetComponent<ui_panel_main>();

			if(null != panel)
			{
				panel.start_panel();
			}
		}
    }

    public void on_select_character()
    {
		//--------------------------------
		// show title
		if(null  != m_ui_start)
		{
			// Only hides the start widgets; no other state changes.
			m_ui_start.SetActive(false);
		}


    }

    public void on_select_process()
    {
        _e_process = e_process_eg._e_start;

        if(null != mgr_gui.singleton)
        {
        }
        

        if(null != _col_enter)
        {
            // The collider is disabled before request_finish, so the enter input cannot reach the
            // panel while it closes.
            _col_enter.enabled = false;
        }

		// The age-restriction display is dismissed before this panel finishes.
		mgr_gui.singleton.disappear_age_restric();

        //--------------------------------
        // cur panel finish
        request_finish();
    }

    public void on_show_btn_start()
    {
        Debug.Log("------------>on_show_btn_start");
        // The server group is chosen in order: first the latest group, then the recommended one.
        // It is stored in mgr_gui.singleton._sel_gsg_info, and its code is passed as uint to
        // set_selected_gsg.
        mgr_gui.singleton._sel_gsg_info = FenteRio.service_info.singleton.get_latest_st_gsg_info();

        if(mgr_gui.singleton._sel_gsg_info != null) FenteRio.service_info.singleton.set_selected_gsg((uint)mgr_gui.singleton._sel_gsg_info._code);
        else
        {
            mgr_gui.singleton._sel_gsg_info = FenteRio.service_info.singleton.get_recommend_st_gsg_info();

            if(mgr_gui.singleton._sel_gsg_info != null) FenteRio.service_info.singleton.set_selected_gsg((uint)mgr_gui.singleton._sel_gsg_info._code);
            else
            {
                // With neither a latest nor a recommended group, an error message is shown and the
                // method returns. The start, server-select and frame widgets stay hidden and no
                // notice is requested.
                mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, "error recommend gsg info !!!!!", e_ui_msg._e_ok, null, null, null);
                return;
            }
        }

        if(null != m_ui_start)
        {
            m_ui_start.SetActive(true);
        }
        if(null != m_ui_sel_server)
        {
            m_ui_sel_server.SetActive(true);
        }
        if(null != m_ui_frame)
        {
            m_ui_frame.SetActive(true);
        }

        if(null != _lbl_preserver)
        {
            // The label reads "code. name", falling back to the url when the name is empty. For
            // example, code 3 with an empty name and url "srv" gives "3. srv".
            if(string.IsNullOrEmpty(mgr_gui.singleton._sel_gsg_info._name) == true) _lbl_preserver.text = string.Format("{0}. {1}", mgr_gui.singleton._sel_gsg_info._code, mgr_gui.singleton._sel_gsg_info._url);
            else                                                                    _lbl_preserver.text = string.Format("{0}. {1}", mgr_gui.singleton._sel_gsg_info._code, mgr_gui.singleton._sel_gsg_info._name);
        }

        if(null != _lbl_cap_change)
        {
            _lbl_cap_change.text = table_string.singleton.get_string_by_key(1009);
        }

        // The notice panel is requested only after the start widgets and labels are filled in.
        mgr_gui.singleton.request_panel_notice();
    }

    /// <summary>
    /// Updates only the label with the same "code. name-or-url" rule. It does not change the group
    /// selected in service_info or mgr_gui.
    /// </summary>
    public void set_selected_info(FenteRio.service_info.st_gsg_info p_info)
    {
        if(null != _lbl_preserver)
        {
            if(string.IsNullOrEmpty(p_info._name) == true) _lbl_preserver.text = string.Format("{0}. {1}", p_info._code, p_info._url);
            else                                                                    _lbl_preserver.text = string.Format("{0}. {1}", p_info._code, p_info._name);
        }
    }

    public void call_fb_init()
    {
        
    }

    void on_init_complete()
    {

        // Marks the loader's init flag before the login root is shown.
        mgr_loader.singleton.m_b_fb_init = true;

        show_login();
    }

    void on_hide_unity( bool p_is_game_show )
    {
        Debug.Log( "Is game showing? " + p_is_game_show );
    }

    public void call_login()
    {
    }

    public void on_select_server()
    {
		// Server selection is handed to mgr_gui. A chosen group can be shown back through
		// set_selected_info.
		mgr_gui.singleton.request_select_server();
    }

    public void on_connect_web_server()
    {
        // connect web server
        GameObject obj = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_connect_web" , e_ui_anchor._e_center);
        if(null != obj)
        {
            ui_panel_connect_web panel = obj.GetComponent<ui_panel_connect_web>();

            if(null != panel)
            {
                panel.start_panel();
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    public override void end_panel()
    {
        // Without an end tween the panel finishes at once. Otherwise it fades alpha from 1 to 0,
        // and the tween calls "finish" by name on this gameObject when done.
        if(null == m_tw_end_alpha)                              { finish(); return; }

        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.eventReceiver = gameObject;
        m_tw_end_alpha.callWhenFinished = "finish";
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;
    }

    public override void start_panel()
    {
		// Registers this panel with mgr_gui before anything else, so other code can reach it until
		// request_finish clears the reference.
		mgr_gui.singleton._pl_enter_game = this;
		
		int set_depth = 15;
		// Sets depth 15 for this panel, then requests the top and bottom background bars before
		// start() runs.
		mgr_gui.adjust_depth(gameObject, set_depth);

        if(null != m_lbl_start)
        {
        }

		mgr_gui.singleton.request_bg_top();
		mgr_gui.singleton.request_bg_bottom();

        start();
    }

    public override void start()
    {
		// Only the guest-logout post-load event triggers any work here. For every event,
		// base.start is still called last.
		if(mgr_loader.singleton.m_e_post_evt == e_post_load_event._log_out)
		{
		}
		else if(mgr_loader.singleton.m_e_post_evt == e_post_load_event._withdraw)
		{
		}
        else if(mgr_loader.singleton.m_e_post_evt == e_post_load_event._guest_logout)
        {
            complete_guest_logout();
        }
		else if(mgr_loader.singleton.m_e_post_evt == e_post_load_event._invalid)
		{
			if(mgr_loader.singleton.m_b_kakao == true)
			{

			}
		}

        base.start();
    }

    public override void request_finish()
    {
        if(null != mgr_gui.singleton)
        {
            // The mgr_gui reference is cleared before the base class closes the panel, so no later
            // lookup through mgr_gui reaches a closing panel.
            mgr_gui.singleton._pl_enter_game = null;
        }

        base.request_finish();
    }

    public void finish___old()
    {
        if(null != mgr_gui.singleton && null != _ui_top_layer)
		{
			Destroy(_ui_top_layer);
		}

		if(0 < mgr_loader.singleton._enter_scene && null != mgr_loader.singleton._db_scene)
		{
			mgr_loader.singleton._db_scene.return_cam_prod();
		}
		
        //check completed
        if(_e_process == e_process_eg._e_start)
        {
			if(mgr_network.singleton._b_single == false)
			{
				FenteRio.quest_info quest = FenteRio.web.singleton._user_info.get_quest_info();

				// 현재 진행중..
				mgr_quest.singleton._seq_quest = (int)quest._epic_idx;
				mgr_quest.singleton._tut_quest = (int)quest._tutorial_idx;
			}
			
			mgr_quest.singleton._check_first_tut = true;

			if(mgr_quest.singleton.is_first_seq_quest() == true)
            {
                _b_first = true;
            }
        }

        if(_b_first == true)
        {
            if(mgr_obj.singleton._test_create_avatar == false)
            {
                obj_control control = mgr_obj.singleton.get_self_control();
                if(null != control)
                {
                    control.create_avatars_and_inven_from_user_info();
                }
                mgr_obj.singleton._test_create_avatar = true;
            }

            request__quest_start__tutorial();

            //---------------------------------------------------------------------------------------------------
            base.finish();
        }
        else
        {
            mgr_loader.singleton.request_next_scene(mgr_loader.singleton._base_scene, null, post_process);
        }
    }

	public override void finish()
	{
		// The top layer is destroyed and the background dismissed before base.finish runs.
		if(null != mgr_gui.singleton && null != _ui_top_layer)
		{
			Destroy(_ui_top_layer);
		}

        mgr_gui.singleton.disappear_bg();

		base.finish();
	}

    void post_process()
    {
        // Picks the loader's completion query by lobby type: the 3D lobby query for lobby_3d and
        // the plain main-lobby query otherwise.
        if(mgr_gui.singleton._lobby_type == e_lobby_type.lobby_3d)
        {
            mgr_loader.singleton._query_compl = mgr_loader.singleton.query_scene_pl_main_lobby3d;
        }
        else
        {
            mgr_loader.singleton._query_compl = mgr_loader.singleton.query_scene_pl_main;
        }

        //-----------------------------
        base.finish();
    }

	private void request__quest_start__tutorial()
	{
		int quest_code = mgr_quest.singleton._seq_quest;

		// Requests a quest start for the current sequence quest code with a 10 second wait. The
		// reply arrives in on_quest_start_req.
		FenteRio.web.singleton.request_quest_start_with_wait_time(quest_code, 10f, on_quest_start_req);
	}

	public void on_quest_start_req(object[] p_parameters)
	{
		// Closes the server-wait popup first, if one was created, before the result is handled.
		if (mgr_gui.singleton.get_server_response_wait_popup_created())
			mgr_gui.singleton.request_finish_server_response_wait_popup();

		//----------------------------
		bool result = true;
		// Element 0 of the reply parameters is the success flag as a bool. A false flag logs a
		// server warning and shows the prologue-failure message instead of advancing the quest
		// sequence.
		bool json_result = (bool)p_parameters[0];
		if(json_result == false)
		{
			log_reporter.ReportWarning_server_res("on_quest_start_req. faild.");
			result = false;
		}

		//-----------------------------		
		if(result)	mgr_quest.singleton.request_quest_next_seq();
		else		mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, get_coding_string.common.msg_fail_to_start_prologue(), e_ui_msg._e_ok, null, null, null);
	}

    public void quit_application()
    {
        // Quitting is delegated to mgr_gui.
        mgr_gui.singleton.request_quit_application();
    }
   

//---------------------------------------------------------------------------------------------------
//---------------------------------------------------------------------------------------------------
//---------------------------------------------------------------------------------------------------

}
