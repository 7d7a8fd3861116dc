/*
 * Shows the lobby's top-left HUD: profile, currency, package and menu widgets, plus an event
 * banner texture and an animated event message. Start hides the profile detail, and outside
 * single-player mode it launches the RefreshData coroutine. It also fills the event text, falling
 * back to a coded guide string. Update copies the downloaded event texture from the native login
 * data once it is available. start_panel hides the Google Play button, calls start and plays only
 * the position tween. end_panel finishes immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;

public class ui_panel_lobby_top_left : ui_panel_base
{
	public UILabel	_lbl_id = null;
	public UILabel _lbl_level = null;
	public UILabel _lbl_viplevel = null;
	public UILabel _lbl_exp = null;
	public UILabel _lbl_leftday_monthshop = null;
	public UILabel _lbl_month_package = null;
	public UILabel _lbl_growth_package = null;
	public UISprite _obj_exp = null;
	public UITexture _texture_evt = null;
	public bool _b_tex_evt = false;

	public UILabel labelKey;
	public UILabel labelKeyTime;
	public UILabel labelGold;
	public UILabel labelCoin;
	public UILabel labelHonor;
	public UISprite _sp_default_avt;
	public GameObject sp_vip;
	public GameObject profile_detail;

	public UIButton _btn_menu;
	public UISprite _sp_view_menu;
	public UISprite _sp_hide_menu;

	public GameObject _icn_mail_new = null;
	public GameObject _icn_attend_new = null;
	public GameObject _btn_growth_package;
	public GameObject _btn_google_play;

	public ui_text_animation _text_ani;

	//네트워크가 끊겼을 경우 처리
	public query_empty _query = null;

	/// <summary>
	/// Kept as instance state; none of the methods here read or write it.
	/// </summary>
	private int user_rank = 0;
	private bool _b_hide = false;
	
	void Awake()
	{
	}

	void Start()
	{
		profile_detail.SetActive(false);
		
		// RefreshData runs only in networked play; single-player mode skips it.
		if ( false == mgr_network.singleton._b_single )
		{
			// Because the coroutine is started by its string name, StopCoroutine("RefreshData")
			// can stop it.
			StartCoroutine( "RefreshData" );
		}
		
		mgr_gui.singleton._b_hide_right_ui = false;
		
		if ( null != _text_ani ) {
			string des = _text_ani.get_event_message(0);
			// Slot 0 shows its own event message when one exists; an empty message falls back to
			// the coded event-guide string.
			if ( des == string.Empty ) {
				des = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.EVENT_GUIDE_TEXT );
			}

			_text_ani.set_info( 0, des );
		}
	}
	
	void Update()
	{
		// The three nested ifs act as one AND. The texture is applied on the first frame the
		// download is non-null, and _b_tex_evt then stops it being reassigned every frame.
		if ( null != _texture_evt )
		if ( false == _b_tex_evt )
		if ( null != mgr_wrap_native.singleton._login._dw_tx_event )
	    {
			if ( null == _texture_evt.material ) {
				// Gives the texture an unlit transparent material when it has none, so the banner
				// shows with alpha.
				_texture_evt.material = new Material( Shader.Find("Unlit/Transparent Colored") );
			}
			
	        _texture_evt.mainTexture = mgr_wrap_native.singleton._login._dw_tx_event;
			_b_tex_evt = true;
	    }
	}
	
	public void update_default_avt()
	{
		// Resolves the icon in steps: self control, its avatar table id, the avatar info, then
		// that info's atlas and icon name, which are applied to the default avatar sprite.
		obj_control _control = mgr_obj.singleton.get_self_control();
		info_avatar _avatar = table_avatar.singleton.get_avatar( _control._delegate_avater.get_avatar_table_id() );

		UIAtlas _atlas = mgr_gui.singleton.get_ui_atlas( _avatar.info_atlas );

		string _icon = _avatar.info_icon;

		
		_sp_default_avt.atlas = _atlas;
		_sp_default_avt.spriteName = _icon;
	}



	IEnumerator RefreshData()
	{
		float wait_time = 0.5f;

		bool bLoop = true;
		
		// Raises the GUI refresh flag once. Nothing here clears bLoop, so the coroutine then waits
		// in half-second steps until Unity stops it.
		mgr_gui.singleton.bRefresh = true;
		
		do {
			yield return new WaitForSeconds( wait_time );
		}
		while( bLoop );
	}
	
	public void on_press()
	{
		if ( null != mgr_input.singleton )
		{
			mgr_input.singleton.set_lock_control( true );
		}
	}
	
	public void on_release()
	{
		if ( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}
	}

	public void on_google_play()
	{
		//싱크 맞추기
		if ( mgr_gui.singleton.is_button_click_lock() ) {
			return;
		}
		mgr_gui.singleton.set_button_lock_click( true );
		mgr_gui.singleton.request_pl_google_play();	
	}

	public override void end_panel()
	{
		// Both paths finish at once, so this panel has no closing animation.
		if ( null == m_tw_end_alpha ) { finish(); return; }
		if ( null == m_tw_end_pos ) { finish(); return; }
		finish();
	}

	public override void start_panel()
	{
		int depth = 10;
		mgr_gui.adjust_depth(gameObject, depth);

		bool is_admin = false;
		int method = mgr_wrap_native.singleton._login._method;
		if ( method == 2 ) {
			is_admin = true;
		}

		if ( null != _btn_google_play ) {
			// The Google Play button is hidden each time the panel starts.
			_btn_google_play.SetActive( false );
		}

		if ( null == m_tw_end_alpha ) { finish(); return; }
		if ( null == m_tw_end_pos ) { finish(); return; }
		
		// start runs here right away, and the tween's "start" callback runs it again when the
		// slide-in ends.
		start();

		m_tw_end_pos.method = _tw_s_method;
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "start";
			
		// The tween's endpoints go into the base fields. The alpha tween is not played in this
		// panel.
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
		if ( null != mgr_gui.singleton )
		{
		}
		
		base.request_finish();
	}
	
	public override void finish()
	{
		if ( mgr_gui.singleton != null )
		{
		}
		
		if( _query != null )
			_query();
		
		base.finish();
	}
}
