/*
 * Room-creation dialog: when opened it fills its captions from the string table, and on OK it
 * reads the title, password and party-size toggles. It then writes them to the shared room info on
 * mgr_msg_process and sends a create-zone request before closing. Opening creates a centered
 * background layer one depth below the panel; finish destroys it, whether finish is called
 * directly or at the end of the closing tween in end_panel. m_main_mode decides how the three
 * toggles map to a player count.
 */
using UnityEngine;
using ZENVOVIA;

/// <summary>
/// 방생성창
/// </summary>
public class ui_panel_create_room : ui_panel_base
{
    // sb_room_create_ui 파트구분 :	beg
    public UIInput			m_input_title;
	public UIInput			m_input_pw;
	
	public UIToggle			m_chk_2;
	public UIToggle			m_chk_3;
	public UIToggle			m_chk_4;

	//	setting (spider man style)
	public string			m_str_pw = null;
	public string			m_str_title = null;
	/// <summary>
	/// Kept between clicks: if no toggle mapping applies, the previous value, initially 2, is sent.
	/// </summary>
	public int				m_num_party = 2;		// max number of players in the room
	/// <summary>
	/// Nothing in this class assigns the mode; whatever it holds when OK is clicked is copied to
	/// the room info and sent.
	/// </summary>
	public e_zone_mode		m_mode = e_zone_mode.e_invalid;
	
    public UILabel          m_lbl_pw;
    public UILabel          m_lbl_title;
    public UILabel          m_lbl_cap_title;
    public UILabel          m_lbl_cap_room_title;
    public UILabel          m_lbl_cap_room_pw;
    public UILabel          m_lbl_cap_party_num;
    public UILabel          m_lbl_cap_submit;
	public UILabel			m_lbl_cap_2;
	public UILabel			m_lbl_cap_3;
	public UILabel			m_lbl_cap_4;

	public UILabel			m_lbl_cap_flag;
	public UILabel			m_lbl_cap_death;
	public UILabel			m_lbl_cap_time;
	public UILabel			m_lbl_mode_1;
	public UILabel			m_lbl_mode_2;
	// sb_room_create_ui 파트구분 :	end

	// variable :
	public int				m_main_mode = 0; // 0 for normal, 1 for team
	/// <summary>
	/// Set in start_panel and reset to null in finish.
	/// </summary>
	public GameObject		m_bg_layer = null;		// background layer.

	private void Start()
	{
 	}

	private void Update()
	{

	}

    /// <summary>
    /// Each caption is looked up in table_string by key and skipped when its label is not wired, so
    /// the prefab may leave any of them out.
    /// </summary>
    public void set_text()
    {
		// side-batle style
        if (null != m_lbl_cap_flag)
        {
            m_lbl_cap_flag.text = table_string.singleton.get_string_by_keyname("txt_take_away_flag");
        }
        if (null != m_lbl_cap_death)
        {
            m_lbl_cap_death.text = table_string.singleton.get_string_by_keyname("txt_death_match");
        }
        if (null != m_lbl_cap_time)
        {
            m_lbl_cap_time.text = table_string.singleton.get_string_by_keyname("txt_time_attack");
        }
        
        if (null != m_lbl_pw)
        {
            m_lbl_pw.text = table_string.singleton.get_string_by_keyname("txt_pw");
        }
        if (null != m_lbl_title)
        {
            m_lbl_title.text = table_string.singleton.get_string_by_keyname("txt_room_name");
        }
        if (null != m_lbl_cap_title)
        {
            m_lbl_cap_title.text = table_string.singleton.get_string_by_keyname("txt_multi_room_setting");
        }
        if (null != m_lbl_cap_room_title)
        {
            m_lbl_cap_room_title.text = table_string.singleton.get_string_by_keyname("txt_multi_room_name");
        }
        if (null != m_lbl_cap_room_pw)
        {
            m_lbl_cap_room_pw.text = table_string.singleton.get_string_by_keyname("txt_pw");
        }
        if (null != m_lbl_cap_party_num)
        {
            m_lbl_cap_party_num.text = table_string.singleton.get_string_by_keyname("txt_party_num");
        }
        if (null != m_lbl_cap_submit)
        {
            m_lbl_cap_submit.text = table_string.singleton.get_string_by_keyname("txt_ok");
        }
		// Party captions prepend the digit to the localized suffix, e.g. "2" followed by the
		// txt_people_num string.
		if (null != m_lbl_cap_2)
		{
			m_lbl_cap_2.text = "2" + table_string.singleton.get_string_by_keyname("txt_people_num");
		}
		if (null != m_lbl_cap_3)
		{
			m_lbl_cap_3.text = "3" + table_string.singleton.get_string_by_keyname("txt_people_num");
		}
		if (null != m_lbl_cap_4)
		{
			m_lbl_cap_4.text = "4" + table_string.singleton.get_string_by_keyname("txt_people_num");
		}
		if (null != m_lbl_mode_1)
		{
			m_lbl_mode_1.text = table_string.singleton.get_string_by_keyname("txt_individual_battle");
		}
		if (null != m_lbl_mode_2)
		{
			m_lbl_mode_2.text = table_string.singleton.get_string_by_keyname("txt_team_battle");
		}
    }

	public void on_click_ok()
	{
		// Reset first so values from an earlier click are not resent when an input is missing.
		m_str_pw = string.Empty;
		m_str_title = string.Empty;

		// Unity's bool conversion is false for a missing or destroyed component; if either input
		// is absent, both title and password stay empty and no random name is drawn.
		if (true == m_input_title && true == m_input_pw)
		{
			// StripSymbols removes NGUI markup such as color codes; a title that is empty after
			// stripping gets a random room-name tip instead.
			string check_str	= NGUITools.StripSymbols( m_input_title.text );
			if( !string.IsNullOrEmpty( check_str ) )
			{
				m_str_title					= check_str;
			}
			else
			{
				m_str_title = table_tip.singleton.get_rnd_tip(e_tip_type._e_room_name);
			}
			
			// An empty password after stripping is sent as string.Empty.
			check_str	= NGUITools.StripSymbols( m_input_pw.text );
			if( !string.IsNullOrEmpty( check_str ) )
			{
				m_str_pw = check_str;
			}
		}

		//	pc party setting
		if (null != m_chk_2 && null != m_chk_3 && null != m_chk_4)
		{
			// Toggles are tested in the order 2, 3, 4 and the first checked one wins; normal mode
			// gives 2, 3 or 4 players. An m_main_mode other than 0 or 1 leaves m_num_party
			// unchanged.
			if (0 == m_main_mode)		// for normal mode
			{
				if (true == m_chk_2.isChecked)
				{
					m_num_party = 2;
				}
				else if (true == m_chk_3.isChecked)
				{
					m_num_party = 3;
				}
				else if (true == m_chk_4.isChecked)
				{
					m_num_party = 4;
				}
			}
			else if (1 == m_main_mode)	// for team mode
			{
				// Team mode maps m_chk_2 to 4 players and m_chk_3 to 6; m_chk_4 has no mapping
				// here, so with only it checked the previous count is kept.
				if (true == m_chk_2.isChecked)
				{
					m_num_party = 4;
				}
				else if (true == m_chk_3.isChecked)
				{
					m_num_party = 6;
				}
			}
		}
		// Server index 0 and zone 1 are fixed; the zone is also stored as _zone_code so the room
		// info matches the request.
		int idx_server			= 0;
		int zone_idx_of_server	= 1;
		string  account_nick	= string.Empty;
		
		// Requires mgr_obj to return the local player's control; its account name is sent as the
		// nick argument.
		obj_control player		= mgr_obj.singleton.get_self_control ();
		account_nick			= player._sto_user._account_name;

		// The same values go into the shared room info before sending, so it holds the settings
		// this request asked for.
		mgr_msg_process.singleton._room_info._mode				= m_mode;
		mgr_msg_process.singleton._room_info._max_pc_count		= m_num_party;
		mgr_msg_process.singleton._room_info._password			= m_str_pw;
		mgr_msg_process.singleton._room_info._title				= m_str_title;
		mgr_msg_process.singleton._room_info._zone_code			= zone_idx_of_server;
		
		mgr_wrap_net.singleton.send_create_zone (idx_server, zone_idx_of_server, m_str_title, account_nick, m_str_pw, m_num_party, m_mode);
		
		// The panel closes right after sending, without waiting for a reply.
		request_finish ();
	}

	public void on_click_cancel()
	{
		Debug.Log("ui_panel_create_room : on_click_cancel");
		request_finish();
	}
	
	public void on_check_individual(bool p_val)
	{
		if (p_val == false)
		{
			return;
		}
	}

	public void on_check_team(bool p_val)
	{
	}

	public void set_check_mode(e_zone_mode p_mode)
	{
	}

	// ui_base :
	public override void start_panel()
	{
		// Panel at depth 20, background at 19 directly beneath it.
		int invoke_depth = 20;

        m_bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
        // Giving the background the panel's layer lets the same camera render both.
        m_bg_layer.layer = gameObject.layer;
        mgr_gui.adjust_depth(m_bg_layer.gameObject, invoke_depth - 1);

        mgr_gui.adjust_depth(gameObject, invoke_depth);

        // Captions are filled before base.start_panel runs.
        set_text();
        
        base.start_panel();
    }

	public override void start()
	{
		base.start();
	}

	public override void end_panel()
	{
        // alpha
        if (null == m_tw_end_alpha)
        {
            // Without either closing tween the panel finishes at once, with no animation.
            finish();
            return;
        }

        // scale     
        if (null == m_tw_start_scale)
        {
            finish();
            return;
        }


        // Fades from opaque to transparent while the scale tween runs alongside.
        m_tw_end_alpha.from = 1.0f;
        m_tw_end_alpha.to = 0.0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        // The scale tween, not the alpha one, sends the "finish" message to this object, so finish
        // runs after the collapse.
        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "finish";

        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;

        // Only y shrinks, to 0.01, so the panel collapses vertically into a line.
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;

        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
	}
	
	public override void request_finish()
	{
		base.request_finish();
	}
	
	public override void finish()
	{
        // Destroys the background from start_panel before the base teardown; the null reset keeps
        // a second finish from touching it.
        if (null != m_bg_layer)
        {
            DestroyObject(m_bg_layer);
            m_bg_layer = null;
        }
        base.finish();
	}
}
