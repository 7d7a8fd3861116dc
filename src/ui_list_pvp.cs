/*
 * Fills one lobby list entry from a room_info and joins that room on request. update_room_info
 * writes the title, mode text, icon, player count, lock sprite and level range, and stores the
 * room id. send_zone_join later looks the room up again by that id. It then either sends a join
 * straight away or opens a password prompt, whose answer comes back through ok_password.
 */
using UnityEngine;

public class ui_list_pvp : MonoBehaviour 
{
	public UILabel					m_lbl_title;
	public UILabel					m_lbl_exp;
	public UILabel					m_lbl_limit_lv;
	public UILabel					m_lbl_user_cnt;
	public UISprite                 m_ui_lock;
	public UISprite                 m_ui_icon;
	public UISprite                 m_ui_bg;

	/// <summary>
	/// The range is the host's level plus or minus 5, clamped to 0..60, and is set only for the
	/// three PvP mode families.
	/// </summary>
	public st_int_min_max			_limit_level;
    public int m_consum_stamina = 2;
	public int m_consum_boss = 3;

	/// <summary>
	/// Stays -1 until update_room_info runs; send_zone_join does nothing while it is negative.
	/// </summary>
	public int					m_room_id = -1;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void update_room_info( room_info p_room_info )
	{
		Debug.Log( string.Format( "update_room_info : {0} {1}", p_room_info._mode.ToString(), p_room_info._zone_code ) );

		scene_info info = table_scene.singleton.find_info( p_room_info._zone_code );

		m_room_id = p_room_info._zone_id;

		if( false == string.IsNullOrEmpty(p_room_info._title) &&
			null != m_lbl_title )
		{
			m_lbl_title.text = p_room_info._title;
		}

		if( null != info &&
		  null != m_lbl_exp )
		{
			// The scene name is a fallback; the flag, death match and time attack branches
			// overwrite it with mode text.
			m_lbl_exp.text = info.get_name();
		}
		
		string mode = table_string.singleton.get_string_by_keyname("txt_individual_battle");
		if( true == is_team_type(p_room_info) )		
		{
			mode = table_string.singleton.get_string_by_keyname("txt_team_battle");
			if( null != m_ui_bg )
			{
				m_ui_bg.spriteName = "rank_bg";
			}					
		}

		// The space separates the battle type from the mode name, giving "<battle type> <mode
		// name>".
		mode = mode + " ";

		bool is_check_level = false;

		if( p_room_info._mode == e_zone_mode.e_catch_flag ||
           p_room_info._mode == e_zone_mode.e_team_catch_flag )
		{
			m_ui_icon.spriteName = "icon_flag";
			if( null != m_lbl_exp )
				m_lbl_exp.text = mode + table_string.singleton.get_string_by_keyname("txt_take_away_flag");
			
			is_check_level = true;
		}
		else if( p_room_info._mode == e_zone_mode.e_death_match ||
				p_room_info._mode == e_zone_mode.e_team_death_match )
		{
			m_ui_icon.spriteName = "icon_death";
			if( null != m_lbl_exp )
				m_lbl_exp.text = mode + table_string.singleton.get_string_by_keyname("txt_death_match");
			
			is_check_level = true;
		}
		else if( p_room_info._mode == e_zone_mode.e_time_attack ||
				p_room_info._mode == e_zone_mode.e_team_time_attack )
		{
			m_ui_icon.spriteName = "icon_time";
			if( null != m_lbl_exp )
				m_lbl_exp.text = mode + table_string.singleton.get_string_by_keyname("txt_time_attack");
			
			is_check_level = true;
		}
        else
        {
        	// Modes outside the three families take their icon from the scene table and get no
        	// level range.
        	m_ui_icon.spriteName = info.info_icon;
        }

		if( null != m_lbl_user_cnt )
		m_lbl_user_cnt.text = p_room_info._cur_pc_count + "/" + p_room_info._max_pc_count ;

        if (true == p_room_info._b_password_locked)
        {
            if( null != m_ui_lock )
            {
                m_ui_lock.spriteName = "small_close_lock";
            }
        }
        else
        {
            if( null != m_ui_lock )
            {
                m_ui_lock.spriteName = "small_open_lock";
            }
        }

		if( true == is_check_level )
		{
			// Example: host level 3 gives -2..8, clamped to 0..8; host level 58 gives 53..63,
			// clamped to 53..60.
			int min = p_room_info._host_level - 5;
			int max = p_room_info._host_level + 5;

			if( 0 > min )
				min = 0;

			if( 60 < max )
				max = 60;
			
			_limit_level._min = min;
			_limit_level._max = max;

			if( null != m_lbl_limit_lv )
			{
				// The label's current text serves as the format template, with {0} taking the
				// minimum and {1} the maximum.
				string str_format = m_lbl_limit_lv.text;
				string.Format(str_format, _limit_level._min, _limit_level._max );
				m_lbl_limit_lv.text = string.Format(str_format, _limit_level._min, _limit_level._max ) ;
			}
		}
		else
		{
			if( null != m_lbl_limit_lv )
			{
				m_lbl_limit_lv.enabled = false;
			}
		}
	}

	public bool is_team_type( room_info p_room_info )
	{		
		return false;
	}

	public void send_zone_join()
	{
        Debug.Log("send_zone_join");

		if( 0 > m_room_id )
			return;

		room_info room = mgr_msg_process.singleton.get_room_info(m_room_id);

        if (null == room)
            return;

        scene_info info = table_scene.singleton.find_info( room._zone_code );

        if( null == info )
            return;

		Debug.Log( "send_zone_join : mode " + room._mode.ToString() );

		if( true == room._b_password_locked )
		{
			string str = table_string.singleton.get_string_by_keyname("msg_input_pw") ;

			// The input dialog is given this gameObject and the name ok_password as its handler.
			mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, str, e_ui_msg._e_input, this.gameObject, "ok_password", null);
        }		
		else
		{
            // Unlocked rooms join with an empty password; the host account name goes with every
            // join.
            mgr_wrap_net.singleton.send_zone_join(m_room_id, string.Empty, room._host_account_name);
        }

		
	}

	public void ok_password( string p_pw )
	{
		// The room is looked up again here, so if it has gone by the time the password is entered,
		// nothing is sent.
		room_info room = mgr_msg_process.singleton.get_room_info(m_room_id);

		if (null == room)
			return;

		mgr_wrap_net.singleton.send_zone_join(m_room_id, p_pw, room._host_account_name);
	}


}
