/*
 * Runs the main lobby panel. start_panel starts a timed loading request, sets the depth, and
 * registers the panel on the GUI stack and as the current main panel. It also switches the
 * near/far setting and saves the main avatar, then calls start. start applies the saved options,
 * makes sure the left menu exists, and sets input and character HUD for the 2D or 3D lobby type.
 * It then arms a flag that Update uses to mark the quest manager as in the main lobby once every
 * lobby UI has started. request_finish undoes these settings before the base close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;

public class ui_panel_main : ui_panel_base
{
	enum e_process_main {
		_e_start,
		_e_max,
	}

	enum e_start_option {
		avatar_create_test,
		quest_test,
		normal,
	}
	
	// ui
	public GameObject _btn_enter_game = null;
	public TweenScale _tw_info_char = null;
	e_process_main _e_process = e_process_main._e_start;
	
	public GameObject _layer_top;
	
	public UILabel _lbl_id = null;

	//축제 이벤트 관련 이미지
	public UITexture _texture_evt = null;	
	public bool _b_tex_evt = false;

	public GameObject _obj_lobby_2d = null;
	/// <summary>
	/// Set at the end of start and cleared by Update on the first frame mgr_gui reports every lobby
	/// main UI started, so _is_main_lobby is set only once per start.
	/// </summary>
	private bool _b_check_start_ui = false;
	
	public bool _b_refresh = false;
	/// <summary>
	/// Stays -1 until start_panel sets the depth to 5.
	/// </summary>
	public int _depth = -1;

	public ui_panel_main() { }

	private void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		if ( Application.platform != RuntimePlatform.Android )
		if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// The event banner texture is applied once, in the same way as in the top-left panel.
		if ( null != _texture_evt )
		if ( false == _b_tex_evt )
		if ( null != mgr_wrap_native.singleton._login._dw_tx_event )
	    {
			if ( null == _texture_evt.material ) {
				_texture_evt.material = new Material( Shader.Find("Unlit/Transparent Colored") );
			}
			
	        _texture_evt.mainTexture = mgr_wrap_native.singleton._login._dw_tx_event;
			_b_tex_evt = true;
	    }

		if ( _b_check_start_ui )
		{
			if ( mgr_gui.singleton.is_all_start_lobby_main() )
			{
				_b_check_start_ui = false;

				mgr_quest.singleton._is_main_lobby = true;
			}
		}

		//처음 들어왔을 때 넘어가야할것이 있으면 퀘스트 넘김
		if( ( mgr_quest.singleton._check_first_tut == true ) 
		   && mgr_quest.singleton._b_skip_tuto == false
		   && mgr_quest.singleton._b_lock_quest == false )
		{
			// This block runs once: _check_first_tut is cleared at its end. The next tutorial
			// quest is requested only when _tut_quest is positive. The tutorial instance is then
			// built from the current user's level, which is read into _tut_user_data.
			if( 0 < mgr_quest.singleton._tut_quest )
			{
				mgr_quest.singleton.request_quest_next_tut();
			}
			
			util_user_data.get_current_user_data( ref mgr_quest.singleton._tut_user_data );
			mgr_quest.singleton.buid_inst_tuto( mgr_quest.singleton._tut_user_data._level );
			mgr_quest.singleton._check_first_tut = false;
		}
	}

	IEnumerator CheckThread()
	{
		bool bLoop = true;
		
		do {
			// Every 0.1 s this polls for the self control, a finished avatar load and an open
			// loading panel. When all three hold, the web pause is stopped and the loop exits.
			obj_control _z_self_control = mgr_obj.singleton.get_self_control();
			
			if ( null != _z_self_control )
			if ( _z_self_control.isFinishAvatarloading() )
			if ( null != mgr_gui.singleton._pl_request_loding )
			{
				mgr_gui.singleton.web_pause_stop();
				bLoop = false;
			}
			
			yield return new WaitForSeconds( 0.1f );
		}
		while( bLoop );
	}

	public void resumeThread()
	{
		// Started by name, so a call to StopCoroutine("CheckThread") can stop it.
		StartCoroutine( "CheckThread" );
	}

	public void on_start_game()
	{
		_e_process = e_process_main._e_start;
		request_finish();
	}

	public void on_start_eco_bar()
	{
		// on_exit is passed as the eco bar's callback, which shows an OK-only normal message.
		mgr_gui.singleton.request_lobby_eco_bar( new query_empty( on_exit ) );
	}

	public void on_multi_list()
	{
		mgr_gui.singleton.request_lobby_multi_list();
	}
	
	//인벤토리 버튼: On_Item_Button OnClick()
	public void on_inventory()
	{
		// request_finish already hides the left anchor; these calls also hide the top-left,
		// bottom-left and bottom-right anchors.
		request_finish();
		
		mgr_gui.singleton.disappear_lobby_main_ui( e_ui_anchor._e_top_left );
		mgr_gui.singleton.disappear_lobby_main_ui( e_ui_anchor._e_left );
		mgr_gui.singleton.disappear_lobby_main_ui( e_ui_anchor._e_bottom_left );
		mgr_gui.singleton.disappear_lobby_main_ui( e_ui_anchor._e_bottom_right );
	}
	
	//월드맵 만들기 전이라 잠시 탐험으로 변경
	public void on_exploration()
	{
		request_finish();
	}
	
	public void on_exit()
	{
		string _notice_message="test......";
		mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, _notice_message, e_ui_msg._e_ok, null, null, null );
	}
	


	


	

	//2D 로비에 Setting, Help, Inbox, Info 세팅
	private void view_lobby2d( bool p_val )
	{
		_obj_lobby_2d.SetActive( p_val );
		// The same flag drives both, so showing the 2D lobby objects also locks control input.
		mgr_input.singleton.set_lock_control( p_val );
	}

	public void query_scene( scene_info _info )
	{
		Debug.Log( string.Format( "ui_panel_main ----> {0}",  _info.info_sc_name ) );
		
		obj_control _control = mgr_obj.singleton.get_self_control();

		mgr_loader.singleton.query_def_scene( _info );
		// The default scene is queued first. If a self control exists, its active team is then
		// reloaded and deselected.
		if ( null != _control )
		{
			_control.load_active_team();
			_control.active_select_active_team( false );
		}
	}

	bool check_open_quest()
	{
		// Single-player always reports no open quest. Otherwise the result is whether
		// get_open_quest_id finds one, and the id itself is discarded.
		if ( mgr_network.singleton._b_single )	{ return false; }

		int _quest_id = 0;
		bool b = obj_control.get_open_quest_id( out _quest_id );
		if ( b ) { return true; }
		
		return false;
	}

	public override void end_panel()
	{
		finish();
	}
	
	public override void start_panel()
	{
		mgr_gui.singleton.request_req_loading( 4f, null ); //lobby 를 시작할 때 web pause 를 걸어 줌. 서버로 부터 응답이 처리 되기 전까진 입력 제한.
		
		_depth = 5;
		mgr_gui.adjust_depth(gameObject, _depth);
		
		if ( null != mgr_gui.singleton )
		{
			// _pl_main is cleared again in request_finish.
			mgr_gui.singleton.push_stack( this );
			mgr_gui.singleton._pl_main = this;
		} 
		
		if ( null != mgr_blackboard.singleton ) {
			// Paired with return_near_far in request_finish.
			mgr_blackboard.singleton.change_near_far();
		}
		
		mgr_blackboard.singleton.save_main_avatar();
		
		start();
	}
	
	IEnumerator create_top_right_menu()
	{
		for( int i=0; i<30; ++i ) {
			if ( null == mgr_gui.singleton._obj_ui_top_right ) {
				mgr_gui.singleton.request_lobby_main_ui( e_ui_anchor._e_top_right );
			}
			yield return null;
		}
	}

	IEnumerator create_left_menu()
	{
		for( int i=0; i<30; ++i ) {
			if ( null == mgr_gui.singleton._obj_ui_left ) {
				mgr_gui.singleton.request_lobby_main_ui( e_ui_anchor._e_left );
			}
			yield return null;
		}
	}
	
	public override void start()
	{
		mgr_gui.singleton.update_opt_graphic();
		mgr_gui.singleton.update_opt_sound();
		mgr_gui.singleton.update_opt_alarm();

		if ( null != _btn_enter_game ) {
			_btn_enter_game.SetActive( false );
		}

		if ( null != _lbl_id ) {
			_lbl_id.text = mgr_wrap_native.singleton._login._nickname;
		}
		
		// When the left menu is missing it is requested once now. When it exists, the coroutine
		// re-checks it each frame for 30 frames and requests it again whenever it is null.
		if ( null == mgr_gui.singleton._obj_ui_left ) {
			mgr_gui.singleton.request_lobby_main_ui( e_ui_anchor._e_left );
		} else {
			StartCoroutine( create_left_menu() );
		}

		obj_control _obj_self = mgr_obj.singleton.get_self_control();

		// 2D lobby: orbit camera on, HUD character info off, 3D main character info on. 3D lobby:
		// the reverse, plus the team is deactivated and the web pause from start_panel is stopped
		// right here.
		if ( mgr_gui.singleton._lobby_type == e_lobby_type.lobby_2d )
		{
			if ( null != mgr_input.singleton ) { mgr_input.singleton.set_orbit( true ); }
			if ( mgr_obj.singleton != null )
			{
				mgr_obj.singleton.view_hud_char_info( false );
				mgr_obj.singleton.view_main_char_info_3d( true );
				mgr_obj.singleton.active_char_ui_info( false );
			}
		}
		else if ( mgr_gui.singleton._lobby_type == e_lobby_type.lobby_3d )
		{
			if ( null != mgr_input.singleton ) { mgr_input.singleton.set_orbit( false ); }
			if ( mgr_obj.singleton != null )
			{
				mgr_obj.singleton.view_hud_char_info( true );
				mgr_obj.singleton.view_main_char_info_3d( false );
			}

			if ( null != _obj_self )
			{
				_obj_self.set_active_team( false );
			}
			
			mgr_gui.singleton.web_pause_stop();
		}

		if ( null != _obj_self ) {
			obj_avatar_team _team = _obj_self.get_active_avatar_team();
			if( _team != null ) {
			}
		}

		
		// Armed before base.start so the next Update begins polling for all lobby UI.
		_b_check_start_ui = true;
		
		base.start();
		
		// 주석 : 팝업 처리 여기로 이동했음.
		mgr_gui.singleton.check__check_popup_data();
	}

	public override void request_finish()
	{
		if ( null != mgr_gui.singleton )
		{
			// The main-panel reference is dropped first, so GUI code no longer treats this panel
			// as current while it closes.
			mgr_gui.singleton._pl_main = null;
		}

		if ( null != _btn_enter_game ) {
			_btn_enter_game.SetActive( false );
		}

		mgr_gui.singleton.disappear_lobby_eco_bar();
		mgr_gui.singleton.disappear_lobby_main_ui( e_ui_anchor._e_left );

		// Only the 2D lobby's orbit and HUD changes from start are reversed here, and the quest
		// manager is told the main lobby is left.
		if ( mgr_gui.singleton._lobby_type == e_lobby_type.lobby_2d )
		{
			if ( null != mgr_input.singleton ) { mgr_input.singleton.set_orbit( false ); }
			if ( mgr_obj.singleton != null )
			{
				mgr_obj.singleton.view_hud_char_info( true );
				mgr_obj.singleton.view_main_char_info_3d( false );
			}
			mgr_quest.singleton._is_main_lobby = false;
		}

		if ( null != mgr_blackboard.singleton ) {
			mgr_blackboard.singleton.return_near_far();
		}
		
		base.request_finish();
	}
	
	public override void finish()
	{
		base.finish();
	}
	
	//타입
	public override string type() {
		// The instance type string equals the static type_name, so panels can be matched by type
		// with or without an instance.
		return type_name();
	}
	public static string type_name() {
		return "ui_panel_main";
	}
}
