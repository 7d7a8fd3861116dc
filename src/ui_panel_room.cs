/*
 * Runs the PvP waiting room: it places players into slot widgets, tracks host and ready state, and
 * sends ready, start and exit requests. start_panel registers exit and start callbacks on the
 * message processors and plays opening tweens; when they end, start sets up the host or guest
 * buttons. create_self_user must run first, since it binds _room_info and opens the slots that
 * create_user, set_info_by_obj_id and the notify handlers then fill or reset. Each method that
 * checks is_team sets it to false, so the solo slots in m_btn_solo are the ones used.
 */
using UnityEngine;
using Lidgren.Network;

public class ui_panel_room : ui_panel_base
{

	public Transform                m_lst_top_left;
	public Transform                m_lst_bottom_right;

	public GameObject               m_btn_ready;
	public GameObject               m_btn_start;
	public GameObject               m_btn_back;
	public GameObject               m_btn_exit;
	public GameObject				m_btn_enter;

	public GameObject				m_ui_stage_info;
	public room_info                _room_info;

	public UILabel					m_lbl_gold;
	public UILabel					m_lbl_cash;
	public UILabel					m_lbl_game_start;

	public ui_stamina_group			m_stamina_group;

	public GameObject               m_mode;
	public UISprite                 m_spr_mode;
	public UILabel                  m_lbl_mode;

	public GameObject				m_obj_team;
	/// <summary>
	/// Team layout: create_self_user opens all entries for six players but only indices 0, 1, 3 and
	/// 4 for four.
	/// </summary>
	public ui_btn_team[]			m_btn_team;	
	public ui_btn_team[]			m_red_team;	
	public ui_btn_team[]			m_blue_team;
	public ui_btn_team				m_self_team;

	public GameObject				m_obj_solo;
	public ui_btn_team[]			m_btn_solo;		

	public GameObject				m_btn_public;

	public int                      m_consume_stamina = 2;
	public int m_consume_stamina_boss = 3;
	public float m_wait_time = 0.5f;

	/// <summary>
	/// Update adds frame time while m_b_holding is true, then clears both after m_holding_time
	/// seconds.
	/// </summary>
	public float m_time;
	public bool m_b_holding;
	public float m_holding_time = 3.0f;
	
	private void Awake()
	{
		// Both buttons start hidden; setting_host later shows exactly one of ready or start.
		if( null != m_btn_ready )
		{
			m_btn_ready.SetActive(false);
		}

		if( null != m_btn_start )
		{
			m_btn_start.SetActive(false);
		}
	}

	private void Start()
	{

	}

	private void Update()
	{
		if( false == m_b_holding )
			return; 

		m_time += Time.deltaTime;

		if( m_time >= m_holding_time )
		{
			m_time = 0;
			m_b_holding = false;
		}
	}

	public void set_text()
	{
		if( null != m_lbl_game_start )
		{		
			m_lbl_game_start.text = table_string.singleton.get_string_by_keyname("txt_start_game");
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public int cal_user_count()
	{		
		int count = 0;

		return count;
	}

	/// <summary>
	/// Returns _e_enable when the room may start. Solo needs at least two filled slots, so a room
	/// with one player gives _e_count.
	/// </summary>
	public e_error_room is_start()
	{
		int count = 0;

		bool is_team = false;

		if( true == is_team )
		{

			foreach( ui_btn_team team in m_red_team )
			{
				if( false == team.is_empty() )
				{
					count++;
				}
			}

			// A four-player room needs exactly 2 per side and a six-player room 3; any other size
			// passes this check.
			if( _room_info._max_pc_count == 4 )
			{
				if( 2 != count )
				{
					return e_error_room._e_match_team;	
				}				
			}
			else if( _room_info._max_pc_count == 6 )
			{
				if( 3 != count )
				{
					return e_error_room._e_match_team;		
				}
			}
			

			count = 0;

			foreach( ui_btn_team team in m_blue_team )
			{
				if( false == team.is_empty() )
				{
					count++;
				}
			}

			if( _room_info._max_pc_count == 4 )
			{
				if( 2 != count )
				{
					return e_error_room._e_match_team;	
				}				
			}
			else if( _room_info._max_pc_count == 6 )
			{
				if( 3 != count )
				{
					return e_error_room._e_match_team;		
				}
			}

		}
		else
		{
			foreach( ui_btn_team team in m_btn_solo )
			{
				if( false == team.is_empty() )
				{
					count++;
				}
			}
	
			if( count < 2 )
			{
				return e_error_room._e_count;
			}

		}

		return e_error_room._e_enable;
	}

	public void create_self_user( int p_obj_id, room_info p_info )
	{
		// Needs both the room info and the player's object control; otherwise nothing is set, not
		// even the room flag.
		if( null == p_info )
			return;

		obj_control control = mgr_obj.singleton.get_obj_control(p_obj_id);

		if( null == control )
			return;

		mgr_msg_process.singleton._is_room = true;

		_room_info = p_info;

		set_room_mode( _room_info._mode );

		bool  is_team = false;


		if( true == is_team )
		{
			m_obj_team.SetActive(true);

			if( 4 == _room_info._max_pc_count )
			{
				m_btn_team[0].m_room = _room_info;
				m_btn_team[0].set_open(true);

				m_btn_team[1].m_room = _room_info;
				m_btn_team[1].set_open(true);

				m_btn_team[3].m_room = _room_info;
				m_btn_team[3].set_open(true);

				m_btn_team[4].m_room = _room_info;
				m_btn_team[4].set_open(true);
			}
			else if( 6 == _room_info._max_pc_count )
			{
				foreach( ui_btn_team team in m_btn_team )
				{
					team.m_room = _room_info;
					team.set_open(true);
				}
			}

			foreach( ui_btn_team team in m_btn_team )
			{
				if( true == team.is_open() &&
					true == team.is_empty() )
				{
					
				}
			}
		}
		else
		{
			m_obj_solo.SetActive(true);

			// m_btn_solo must hold at least _max_pc_count entries; only those slots get the room,
			// so only they count as open.
			for( int i = 0 ; i < _room_info._max_pc_count ; ++i )
			{
				m_btn_solo[i].m_room = _room_info;
				m_btn_solo[i].set_open(true);
			}

			// The creating player always takes the first solo slot.
			m_btn_solo[0].set_info_by_obj_id( p_obj_id );
		}
		
		

	}

	/// <summary>
	/// Fills the first slot that is open and empty (and, for teams, of type p_type); if no slot is
	/// free, the player is not shown.
	/// </summary>
	public void create_user( int p_obj_id, qualalio.st_pc p_st_pc, e_team_type p_type )
	{
		Debug.Log( "ui_panel_room : create_user" );

		if( null == _room_info )
			return;

		Debug.Log( "create_user team " + p_type.ToString() );

		bool  is_team = false;

		if( true == is_team )
		{
			foreach( ui_btn_team team in m_btn_team )
			{
				if( true == team.is_open() &&
					true == team.is_empty() &&
					team.m_team == p_type )
				{
					team.set_info( p_obj_id, p_st_pc );
					break;
				}
			}
		}
		else
		{
			foreach( ui_btn_team team in m_btn_solo )
			{
				if( true == team.is_open() &&
					true == team.is_empty() )
				{
					team.set_info( p_obj_id, p_st_pc );
					break;
				}
			}
		}
				
	}

	/// <summary>
	/// Same search as above, but the name is read from the live object control.
	/// </summary>
	public void create_user( int p_obj_id )
	{
		Debug.Log( "ui_panel_room : create_user" );

		if( null == _room_info )
			return;

		bool  is_team = false;

		if( true == is_team )
		{
			

			foreach( ui_btn_team team in m_btn_team )
			{
				if( true == team.is_open() &&
					true == team.is_empty() )
				{					
					break;
				}
			}
		}
		else
		{
			foreach( ui_btn_team team in m_btn_solo )
			{
				if( true == team.is_open() &&
					true == team.is_empty() )
				{
					team.set_info_by_obj_id( p_obj_id );
					break;
				}
			}
		}

	}

    /// <summary>
    /// Asks the server to turn the self slot's ready state over; the ready notify shows it
    /// (change_ready).
    /// </summary>
    void send_ready_req()
    {
		obj_control control = mgr_obj.singleton.get_self_control();

		// The request goes out only if a solo slot holds the player's net id, and it asks for the
		// inverse of that slot's ready flag.
		foreach( ui_btn_team team in m_btn_solo )
		{
			if( control._net_id == team.m_obj_id )
			{
				mgr_wrap_net.singleton.send_ready_req( control._net_id, !team.m_b_ready );
				break;
			}
		}
    }

    void send_start_req()
	{
        if (null == _room_info)
            return;

        Debug.Log("ui_panel_room : send_start_req");

		string str = table_string.singleton.get_string_by_keyname("txt_processing") ;		
		// The processing message has no callback and is shown before the load request goes out.
		mgr_gui.singleton.show_msg(e_ui_msg_type._e_processing, str,  e_ui_msg._e_none, null, null, null);

		mgr_wrap_net.singleton.send_uu_dh_hc_start_load(_room_info._zone_code);

	}

	public void on_ok_15v()
	{
	}

	public void on_ok_send_use_stamina()
	{
	}
	public void on_ok_start()
	{
		send_start_req();
	}

	void send_zone_exit()
	{
		obj_control control = mgr_obj.singleton.get_self_control();

		mgr_wrap_net.singleton.send_zone_exit(control._net_id);
	}

    /// <summary>
    /// Any nonzero value counts as ready; ids not found in a slot are ignored.
    /// </summary>
    public void change_ready( int p_charid, int p_ready_button_active )
	{
		foreach( ui_btn_team team in m_btn_solo )
		{
			if( p_charid == team.m_obj_id )
			{
				team.change_ready( 0 != p_ready_button_active );
				break;
			}
		}
	}

    public void change_host( int p_charid  )
    {
        if (null == _room_info)
        {
            // Without room info the player leaves the zone instead of updating the host.
            send_zone_exit();                        
            return;
        }

        // _b_host is only set true here: a host that hands over keeps host controls until a
        // create or join reply sets it again (mgr_msg_process).
        _room_info._host_char_id = p_charid;

        if( true == mgr_obj.singleton.is_self( p_charid ) )
        {
            _room_info._b_host = true;
        }

		bool is_team = false;

		if( true == is_team )
		{
			// Every slot loses its mark first, so afterwards only slots holding the new host's id
			// show it.
			foreach( ui_btn_team team in m_btn_team )
			{
				team.set_host(false);

				if( p_charid == team.m_obj_id )
				{
					team.set_host(true);	
				}
			}
		}
		else
		{
			foreach( ui_btn_team team in m_btn_solo )
			{
				team.set_host(false);

				if( p_charid == team.m_obj_id )
				{
					team.set_host(true);	
				}
			}
		}

        // Picks the start or ready button again for the current host flag.
        setting_host(_room_info);

	}

	public void update_stage_info( room_info p_room_info )
	{

	}

	public void on_mail_send()
    {
     
    }
    
    public void on_change_team_red()
    {
        
    }

    public void on_change_team_blue()
    {
       
    }

	public void save_team_info()
	{
	
	}

	public void setting_host( room_info p_info )
    {
        if( true == p_info._b_host )
        {
			if( null != m_btn_ready )
			{
				m_btn_ready.SetActive(false);
			}

			if( null != m_btn_start )
			{
				m_btn_start.SetActive(true);
			}

			if( null != m_btn_public )
			{
				// The public button appears only for a host whose room has a password.
				if( false == string.IsNullOrEmpty( p_info._password ) )
				{
					m_btn_public.SetActive(true);	
				}
				else
				{
					m_btn_public.SetActive(false);
				}				
			}								           
        }
        else
		{
			if( null != m_btn_ready )
			{
				m_btn_ready.SetActive(true);
			}

			if( null != m_btn_start )
			{
				m_btn_start.SetActive(false);
			}

			if( null != m_btn_public )			
			{
				m_btn_public.SetActive(false);						
			}
		}
	}

	/// <summary>
	/// Only the three mode families change sprite and text; invalid hides the display, and any
	/// other mode leaves it as it was.
	/// </summary>
	public void set_room_mode( e_zone_mode p_mode )
	{
		if( p_mode == e_zone_mode.e_invalid  )
		{
			if( null != m_mode )
				m_mode.SetActive( false );

			return;
		}

		if( p_mode == e_zone_mode.e_catch_flag ||
		  p_mode == e_zone_mode.e_team_catch_flag )
		{

			if( null != m_mode )
				m_mode.SetActive( true );

			m_spr_mode.spriteName = "icon_pvp_flag";
			m_lbl_mode.text =  table_string.singleton.get_string_by_keyname("txt_take_away_flag");

			return;
		}
		
		if( p_mode == e_zone_mode.e_death_match ||
		  p_mode == e_zone_mode.e_team_death_match )
		{
			if( null != m_mode )
				m_mode.SetActive( true );

			m_spr_mode.spriteName = "icon_pvp_death";
			m_lbl_mode.text =  table_string.singleton.get_string_by_keyname("txt_death_match");

			return;
		}

		if( p_mode == e_zone_mode.e_time_attack ||
		  p_mode == e_zone_mode.e_team_time_attack )
		{
			if( null != m_mode )
				m_mode.SetActive( true );

			m_spr_mode.spriteName = "icon_pvp_time";
			m_lbl_mode.text =  table_string.singleton.get_string_by_keyname("txt_time_attack");

			return;
		}
	}

	/// <summary>
	/// Any slot already holding this id is reset first and then slot p_idx is filled, so the player
	/// moves rather than appearing twice.
	/// </summary>
	public void set_info_by_obj_id( int p_obj_id, int p_idx )
	{
		if( null == _room_info )
			return;

		bool is_team = false;

		if( true == is_team )
		{
			foreach( ui_btn_team team in m_btn_team )
			{
				if( p_obj_id == team.m_obj_id )
				{
					team.set_open(true);
					break;
				}
			}

			m_btn_team[p_idx].set_info_by_obj_id( p_obj_id );
		}
		else
		{
			for( int i = 0 ; i < _room_info._max_pc_count ; ++i )
			{
				if( p_obj_id == m_btn_solo[i].m_obj_id )
				{
					m_btn_solo[i].set_open(true);
					break;
				}
			}

			m_btn_solo[p_idx].set_info_by_obj_id( p_obj_id );
		}
	}

    public void change_team( int p_obj_id, int p_idx )
    {
        
    }

    /// <summary>
    /// The matching slot is reset to an open, empty state; if no slot matches, nothing changes.
    /// </summary>
    public void close_slot_by_obj_id( int p_obj_id )
    {
		if( null == _room_info )
			return;

		bool is_team = false;

		if( true == is_team )
		{
			foreach( ui_btn_team team in m_btn_team )
			{
				if( p_obj_id == team.m_obj_id )
				{
					team.set_open(true);
					break;
				}
			}
		}
		else
		{
			foreach( ui_btn_team team in m_btn_solo )
			{
				if( p_obj_id == team.m_obj_id )
				{
					team.set_open(true);
					break;
				}
			}
		}
    }

    public void apply_zone_exit()
    {
        // Clearing both callbacks before finishing keeps them from firing again for this closed
        // panel.
        mgr_msg_process.singleton._query_net = null;
        mgr_msg_custom.singleton._query_net = null;

        request_finish();

        // After leaving, the lobby room list is requested again.
        mgr_gui.singleton.request_lobby_multi_list();
    }

    public void apply_start()
    {
        mgr_msg_process.singleton._query_net = null;
        mgr_msg_custom.singleton._query_net = null;
        // Starting only closes the panel; no lobby list is requested.
        request_finish();        
    }

	public override void start_panel()
	{
        int depth = 10;
		mgr_gui.adjust_depth(gameObject, depth);
        
        mgr_gui.singleton._pl_room = this;
		mgr_msg_process.singleton._is_room = true;
        // These callbacks stay registered until apply_zone_exit or apply_start clears them;
        // request_finish does not clear them.
        mgr_msg_process.singleton._query_net = new query_empty(apply_zone_exit);
        mgr_msg_custom.singleton._query_net = new query_empty(apply_start);

        // If either tween is missing, the panel finishes at once and start never runs, so the
        // buttons are not set up.
        if( null == m_tw_end_alpha )
        {
            finish();
            return;
        }
                 
        if( null == m_tw_start_scale )
        {
            finish();   
            return;
        }
		

		m_tw_end_alpha.from = 0f;
        m_tw_end_alpha.to = 1f;
        
        m_tw_end_alpha.ResetToBeginning();

        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = gameObject;
        // The tween calls start by name when the scale-in ends.
        m_tw_start_scale.callWhenFinished = "start";
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 0.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 1.0f;
        m_tw_start_scale.to.z = 1.0f;
        
        m_tw_start_scale.ResetToBeginning();

        m_tw_start_scale.enabled = true;

	}

	public override void end_panel()
	{
        if( null == m_tw_end_alpha )
        {
            finish();
            return;
        }

        if( null == m_tw_start_scale )
        {
            finish();   
            return;
        }

		m_tw_end_alpha.from = 1f;
		m_tw_end_alpha.to = 0f;

		m_tw_end_alpha.ResetToBeginning();

		m_tw_end_alpha.enabled = true;

        m_tw_start_scale.eventReceiver = gameObject;
        // Shrinks the height to 0.01 while fading out, then calls finish by name.
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;

        m_tw_start_scale.ResetToBeginning();

        m_tw_start_scale.enabled = true;

		// The eco bar is hidden as soon as the closing begins.
		mgr_gui.singleton.disappear_lobby_eco_bar();
	}

	public override void start()
	{
		if( null == _room_info )
		{
			// Without room info the player leaves the zone instead of opening the room.
			send_zone_exit();
			return;
		}

		setting_host(_room_info);

		set_text();

		// The eco bar's back action leaves the zone.
		mgr_gui.singleton.request_lobby_eco_bar( new query_empty(send_zone_exit) );

		base.start();
	}

	public override void request_finish()
	{
        // The panel reference and room flag are cleared before the base class finishes.
        mgr_gui.singleton._pl_room = null;
		mgr_msg_process.singleton._is_room = false;
		base.request_finish();
	}
    
	public override void finish()
	{		
		base.finish();
	}

	public void on_net_packet( int _from_charid, eCustomPid _pid, NetIncomingMessage _im )
	{
		
	}
}
