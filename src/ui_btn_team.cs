/*
 * Shows one player slot in a room panel: class icon, nickname, level, host mark, invite prompt and
 * an event texture. set_open resets a slot to empty (m_obj_id -1) and picks the open or closed
 * look. Each set_info variant calls set_open first, then sets host, id, name, level and class in
 * that order. Once an id is set, Update binds the player's storage_user from mgr_obj, requests the
 * image URL, and places the texture when the download is flagged complete. is_empty reads only
 * m_obj_id, and is_open reads only whether m_room is set.
 */
using UnityEngine;

public class ui_btn_team : MonoBehaviour 
{
	public UISprite					m_ui_icon;
	public UILabel					m_lbl_nicname;
	public UILabel					m_lbl_level;
	public UISprite					m_ui_host;	
	public UISprite					m_ui_line;
	public UISprite					m_ui_no;
	public UISprite					m_ui_invite;
	public UILabel					m_lbl_invite;
	public Collider				m_col_btn;
	public e_team_type				m_team = e_team_type._e_invalid;
	/// <summary>
	/// Negative means the slot is empty; is_empty and Update both test for a value below zero.
	/// </summary>
	public int						m_obj_id = -1;
	public int						m_slot = -1;
	public bool						m_b_host = false;
	public bool						m_b_ready = false;
	public e_obj_class				m_e_class = e_obj_class._e_max;

    public data_property            m_data_prop = new data_property();

	public int						m_level = 0;

    public room_info                m_room = null;

	public storage_user _sto_user = null;
	public UITexture _texture_evt;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Binding retries every frame until the object control exists. After that _sto_user stays
		// set, so the URL request below runs once per binding until set_open clears it.
		if( null == _sto_user )
		{
            if( 0 > m_obj_id )
            {
                return;
            }

			obj_control control = mgr_obj.singleton.get_obj_control(m_obj_id);
			
			if( null == control )
			{
                return;
            }

			_sto_user = control._sto_user;

			control.request_img_url();
		}

		if( null == _sto_user )
            return;

		// Nothing is shown until the storage reports its download complete.
		if( false == _sto_user._b_complete )
		{
			return;			
		}

		if( null != _texture_evt && null != _sto_user._dw_tx_event )
		{
			if( null == _texture_evt.material )
			{
				_texture_evt.material = new Material( Shader.Find("Unlit/Transparent Colored") );	
			}

			_texture_evt.mainTexture = _sto_user._dw_tx_event;

			_texture_evt.enabled = true;

			// Clearing the flag makes the texture assignment run once per completed download
			// rather than every frame.
			_sto_user._b_complete = false;
		}
	}

	public void set_open( bool p_value )
	{
		Debug.Log( "ui_btn_team : set_open" );

		// Dropping the storage reference makes Update rebind to whatever id the slot is given
		// next.
		_sto_user = null;
		
		if( null != _texture_evt )
		{
			_texture_evt.enabled = false;
		}	

		if( null != m_ui_icon )
		{
			m_ui_icon.enabled = false;
		}

		if( null != m_ui_host )
		{
			m_ui_host.enabled = false;
		}

		if( null != m_ui_line )
		{
			m_ui_line.enabled = false;	
		}

		if( null != m_lbl_nicname )
		{
			m_lbl_nicname.text = string.Empty;
			m_lbl_nicname.enabled = p_value;
		}
		
		if( null != m_lbl_level )
		{
			m_lbl_level.text = string.Empty;
			m_lbl_level.enabled = p_value;
		}

		if( null != m_col_btn )
		{
			// The collider is enabled for both the open and the closed look.
			m_col_btn.enabled = true;
		}

		if( false == p_value )
		{
			if( null != m_ui_no )
			{
				m_ui_no.enabled = true;	
			}			
		}
		else
		{
			if( null != m_ui_no )
			{
				m_ui_no.enabled = false;	
			}			
		}

		// Only the room host sees the invite prompt on a reset slot; set_obj_id hides it again
		// once the slot is filled.
		if( true == mgr_obj.singleton.is_self_host() )
		{
			if( null != m_ui_invite )
			{
				m_ui_invite.enabled = true;	
			}			
		
			if( null != m_lbl_invite )
			{
				m_lbl_invite.enabled = true;
			}
		}
		else
		{
			if( null != m_ui_invite )
			{
				m_ui_invite.enabled = false;	
			}			
		
			if( null != m_lbl_invite )
			{
				m_lbl_invite.enabled = false;
			}
		}

		m_b_host = false;
		m_b_ready = false;

		m_obj_id = -1;
	}

	public void set_level( int lv )
	{
		m_level = lv;

		// This uses Unity's object-to-bool conversion, which is true only when the label is
		// assigned and not destroyed.
		if( true == m_lbl_level )
		{
			m_lbl_level.text = table_string.singleton.get_string_by_keyname("txt_level") + lv.ToString();
		}
	}

	public void set_host( bool p_b_val )
	{
		m_b_host = p_b_val;

		if( null != m_ui_host )
		{
			m_ui_host.enabled = p_b_val;
		}
	}

	public void change_ready( bool p_b_val )
	{
		m_b_ready = p_b_val;
	}

	public void set_obj_id( int p_obj_id )
	{
		m_obj_id = p_obj_id;

		if( null != m_ui_invite )
		{
			m_ui_invite.enabled = false;	
		}			
	
		if( null != m_lbl_invite )
		{
			m_lbl_invite.enabled = false;
		}

		if( null != m_ui_line )
		{
			m_ui_line.enabled = false;	
		}
	}

	public void set_nicname( string p_value )
	{
		m_lbl_nicname.text = p_value;
	}

	public void set_class( e_obj_class p_class )
	{
		m_e_class = p_class;

		// Only knight, assassin and magician set an icon; any other class leaves the icon as
		// set_open left it, hidden.
		if( e_obj_class._e_knight == p_class )
		{
			if( null != m_ui_icon )
			{
				m_ui_icon.enabled = true;
			}

			if( null != m_ui_icon )
			{
				m_ui_icon.spriteName = "ch_06";
			}
		}
		else if( e_obj_class._e_assassin == p_class )
		{
			if( null != m_ui_icon )
			{
				m_ui_icon.enabled = true;
			}

			if( null != m_ui_icon )
			{
				m_ui_icon.spriteName = "ch_04";
			}
		}	
		else if( e_obj_class._e_magician == p_class )
		{
			if( null != m_ui_icon )
			{
				m_ui_icon.enabled = true;
			}

			if( null != m_ui_icon )
			{
				m_ui_icon.spriteName = "ch_05";
			}
		}
	}
	
	/// <summary>
	/// Only the name comes from p_st_pc; level and class come from m_data_prop. Without m_room
	/// nothing happens.
	/// </summary>
	public void set_info( int p_obj_id, qualalio.st_pc p_st_pc )
	{
        if (null == m_room)
            return;

        set_open(true);

        if( m_room._host_char_id == p_obj_id )
        {
            set_host(true);
        }
        else
        {
            set_host(false);
        }

		set_obj_id(p_obj_id);
		set_nicname(p_st_pc._name);
		set_level(m_data_prop.m_level);
		set_class( m_data_prop.m_obj_class );
	}

	public void set_info( int p_obj_id, ui_btn_team p_team )
	{
		Debug.Log( string.Format("set_info") );

		if( null == m_room )
            return; 
		
        set_open(true);

		if( m_room._host_char_id == p_obj_id )
		{
			set_host(true);
		}
		else
		{
			set_host(false);
		}

		set_obj_id(p_obj_id);
		set_nicname(p_team.m_lbl_nicname.text);
		set_level(p_team.m_level);
		set_class( p_team.m_e_class );
	}

	/// <summary>
	/// The host mark is set only when m_room is set; level is fixed at 1 and class at knight,
	/// whatever the player's real values are.
	/// </summary>
	public void set_info_by_obj_id( int p_obj_id )
	{
		Debug.Log( string.Format("set_info_by_obj_id") );

		obj_control control = mgr_obj.singleton.get_obj_control(p_obj_id);
			
		if( null == control )
		{
		    return;
		}

		set_open(true);

		if( null != m_room )
		{
			if( m_room._host_char_id == p_obj_id )
			{
				set_host(true);
			}
			else
			{
				set_host(false);
			}
		}
		
		set_obj_id(p_obj_id);

		set_nicname(control._sto_user._nickname);
		set_level(1);

		set_class( e_obj_class._e_knight );
	}

	public bool is_red_team()
	{
		return false;
	}

	public bool is_blue_team()
	{
		return false;
	}

	public bool is_empty()
	{
		if( 0 > m_obj_id )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns true for any slot given a room, even one closed with set_open(false).
	/// </summary>
	public bool is_open()
	{
        if (null == m_room)
            return false;
        
        return true;
	}

	public void OnClick()
	{
		Debug.Log( "ui_btn_team : onclick" );
    }
}
