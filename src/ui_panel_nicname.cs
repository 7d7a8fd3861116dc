/*
 * Takes a nickname from the player, checks it locally and sends a registration request, then
 * closes the panel when the reply reports success. start_panel places the panel at depth 20 with a
 * background layer just below it and registers the panel on mgr_gui as _pl_nickname, which
 * request_finish clears again. send_nicname disables the send button while a request is pending,
 * and _query_result turns it back on after a failure. Closing runs the end tweens, and the scale
 * tween calls finish, which removes the background, reports the nickname event and hides the
 * processing message.
 */
using UnityEngine;

public class ui_panel_nicname : ui_panel_base
{
	public GameObject		m_bg_layer;

	public UIInput			m_inp_nicname;
	public string			m_str_nicname;

	public UIEventTrigger	m_btn_msg;

	public UILabel			m_lbl_input;
	public UILabel			m_lbl_caption;
	public UILabel			m_lbl_create;
	public UILabel			m_lbl_explain;

	public string			m_str_limit = "2";


	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

	public void set_text()
	{
		if( null != m_lbl_input )
		{
		}

		if( null != m_lbl_caption )
		{
			m_lbl_caption.text = table_string.singleton.get_string_by_key( 2073 );
		}

		if( null != m_lbl_explain )
		{
			m_lbl_explain.text = table_string.singleton.get_string_by_key( 2072 );
		}

		if( null != m_lbl_create )
		{
			m_lbl_create.text = table_string.singleton.get_string_by_key( 2074 );
		}
	}

	public void on_request_friend()
	{
		GameObject obj_panel = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel_request_friend" , e_ui_anchor._e_center );
		if( null != obj_panel )
		{
			ui_panel_request_friend panel_result = obj_panel.GetComponent<ui_panel_request_friend>();
			if( null != panel_result )
			{
				panel_result.start_panel();
			}
		}
	}



	public void send_nicname()
	{
		if( null == m_inp_nicname )
		{
			return;
		}

		Debug.Log("---------------------------------------------------send_nicname");
		// 닉네임
		string nicname = NGUITools.StripSymbols(m_inp_nicname.text);
		string msg;

		// An empty result, including input made only of symbols, returns without showing any
		// message.
		if( string.IsNullOrEmpty( nicname ) )
		{
			return;
		}

		if( true == nicname.Contains(" ") )
		{
			// 공백 체크
			msg = table_string.singleton.get_string_by_key( 2084 );
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null );
			return;
		}

		// Checks run in order: spaces, then length, then banned words. The first failure shows its
		// string key in an OK message and stops the send.
		if( false == table_banned_word.singleton._chk_nick.is_valid_length( nicname ) )
		{
			msg = table_string.singleton.get_string_by_key( 2107 );
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null );
			return;
		}

		if( false == table_banned_word.singleton._chk_nick.is_valid( nicname ) )
		{
			// 사용할수없는 글짜가 들어간거 
			msg = table_string.singleton.get_string_by_key( 2081 );
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, msg, e_ui_msg._e_ok, null, null, null );
			return;
		}

		// The processing message stays up until finish hides it.
		mgr_gui.singleton.show_msg( e_ui_msg_type._e_processing, string.Empty, e_ui_msg._e_none, null, null, null );

		m_str_nicname = nicname;
		mgr_wrap_net.singleton.send_nickname_register_req( m_str_nicname );
		m_btn_msg.enabled = false;
	}

	public void _query_result( string p_val, string p_error )
	{
		Debug.Log("_query_result------------login fail");
		string err_massage = string.Empty;

		// An empty value counts as failure: the error text is shown as given and the button can be
		// used again.
		if( true == string.IsNullOrEmpty( p_val ) )
		{
			m_btn_msg.enabled = true;
			err_massage = p_error;
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, err_massage, e_ui_msg._e_ok, null, null, null );
		}
		else
		{
			request_finish();
		}
	}

	public override void start_panel()
	{
		int depth = 20;

		mgr_gui.adjust_depth( this.gameObject, depth );

		m_bg_layer = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_bg", e_ui_anchor._e_center );
		m_bg_layer.layer = this.gameObject.layer;
		mgr_gui.adjust_depth( m_bg_layer.gameObject, depth - 1 );

		mgr_gui.singleton._pl_nickname = this;

		set_text();

		base.start_panel();
	}

	public override void start ()
	{
		if( null != mgr_gui.singleton.m_bg )
		{
			Object.DestroyObject( mgr_gui.singleton.m_bg );
			mgr_gui.singleton.m_bg = null;
		}

		set_text();
		base.start();
	}

	public override void end_panel()
	{
		// If either tween is missing the panel finishes at once; otherwise finish is called by the
		// scale tween's callback.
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
		m_tw_end_alpha.from	= 1f;
		m_tw_end_alpha.to	= 0.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled	= true;


		m_tw_end_alpha.ResetToBeginning();

		if( null == m_tw_start_scale )
		{
			return;
		}

		// The scale tween runs from the current scale back to its own stored start value,
		// reversing the opening scale.
		Vector3 vec_from = m_tw_start_scale.from;
		m_tw_start_scale.eventReceiver	= this.gameObject;
		m_tw_start_scale.callWhenFinished = "finish";
		m_tw_start_scale.from	= this.transform.localScale;
		m_tw_start_scale.to.x	= vec_from.x;
		m_tw_start_scale.to.y	= vec_from.y;
		m_tw_start_scale.to.z	= vec_from.z;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
	}

	public override void request_finish()
	{
		mgr_gui.singleton._pl_nickname = null;

		base.request_finish();
	}

	public override void finish()
	{
		if( null != m_bg_layer )
		{
			Object.DestroyObject( m_bg_layer );
			m_bg_layer = null;
		}

		mgr_ad_plugin.singleton.send_event( "Nickname", "Nickname", m_str_nicname, string.Empty, 0 );
		mgr_gui.singleton.hide_type_msg( e_ui_msg_type._e_processing );

		base.finish();
	}
}
