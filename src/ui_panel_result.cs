/*
 * Battle result screen. On a win it shows the clear-grade stars, credits coin, cash and stamina
 * rewards, and chains star, progress-bar and slot effects; on a loss it shows the defeat view and
 * takes stamina. initialize__before_first_update fills the panel and pauses the game by setting
 * Time.timeScale to 0, which finish sets back to 1, so the progress bar runs on unscaled time. The
 * buttons lead to exit, retry, next, previous quest, weapon upgrade or a continue after a rewarded
 * ad. Each of these clears the 3D character previews and either reloads a dungeon scene or returns
 * to the main menu.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using System.Linq;

//	---------------------------------------------------------------------------
public class cs_seleted_item {
	public	FenteRio.e_content_type		_e_content_type;
	public	string					_type;			// aiatar, item, coin
	public	uint					_code;		// table index
	public	int						_count;
	public	obj_container			_con;		// in case aivatar type...
}

//	---------------------------------------------------------------------------
//	---------------------------------------------------------------------------
//	---------------------------------------------------------------------------
//	---------------------------------------------------------------------------
public class ui_panel_result : ui_panel_base {

	//------------------------------------------------------
	//	public field
	//------------------------------------------------------
	public	Vector3		_v_amount	= Vector3.one;
	/// <summary>
	/// _v_amount and _t_shake are the strength and the duration passed to iTween.PunchPosition when
	/// the frame shakes.
	/// </summary>
	public	float		_t_shake	= 0.5f;

	public	UIWidget	_widget;

	public	GameObject	_o_frame;
	/// <summary>
	/// Holds one star per grade step; set_clear_grade indexes it up to
	/// Constant.Logic._max_dungeon_clear_grade, so it needs at least that many entries.
	/// </summary>
	public	UISprite[]	_sprite_star_list	= new UISprite[3];
	/// <summary>
	/// One-shot flag: Update shakes the frame once and then clears it.
	/// </summary>
	public	bool		_update_shake;

	public	bool		_b_move_lobby_after_exit		= true;

	/// <summary>
	/// Anchor sprites for the star burst effects; on_shake_frame_0 to _2 read entries 0 to 2.
	/// </summary>
	public	List<UISprite>			_lst_star_effect	= new List<UISprite>();
	public info_quest			_quest;
	public GameObject			_bg_layer;

	public	bool		_b_init				= false;
	public	bool		_b_success			= false;

	public	bool		_b_Level_effect;
	public	bool		_b_reward_finish;

	//	main result data form
	public	GameObject	_content_new;
	public	GameObject	_content_new_normal;
	public	GameObject	_content_new_normal_victory;
	public	GameObject	_content_new_normal_lose;

	public GameObject _content_new_normal_lose_title;

	public	UILabel		_label_new_gold;
	public	UILabel		_label_new_cash;
	public	UILabel		_label_new_stamina;

	public	UILabel		_label_retry;
	public	UILabel		_label_next;

	public	GameObject	_btn_continue;
	public	UILabel		_label_exit;

	public UILabel      _lbl_kill_count;
	public UILabel      _lbl_miss_count;

	public UIToggle		_tg_auto_retry;
	public UIToggle		_tg_auto_next;


	public	GameObject		_button_exit;
	public	GameObject		_button_retry;
	public	GameObject		_button_next;

	public	UIWidget[]	_transforminfo__button_pos;

	public	UILabel		_label_defeat_msg;

	public	UILabel		_lbl_weapon;

	//------------------------------------------------------
	//	private field
	//------------------------------------------------------
	public	static	bool			_prev_success;
	public	static	query_empty		_prev_query;

	private	static	e_qt_next_step		_complete_load_next_step;
	private	static	ui_panel_info.e_type	_complete_load_panel_type;
	ZENVOVIA.e_quest_type			_current_quest_type				=	ZENVOVIA.e_quest_type.REPEAT_QUEST;

	/// <summary>
	/// Test switch: Update runs test_grade once when it is set and then clears it.
	/// </summary>
	public	bool			_b_test_grade		= false;

	public UISprite _exp_progress;


	/// <summary>
	/// Records the outcome on this panel and in the static _prev_success, which outlives the panel.
	/// </summary>
	private void set_success( bool p_success ) {
		_b_success	= p_success;
		_prev_success	= p_success;
	}

	//------------------------------------------------------

	//
	// Start early effect 

	public util_fx_auto_destruct	_effect_start;
	public util_fx_auto_destruct	_effect_Result_avatar_Drop01;
	public util_fx_auto_destruct	_effect_Result_item_Drop;

	public UISlider	_effect_progressbar;
	public UISprite _effect_depth;

	public float _f_avatar_slot_ani_time = 0.5f;
	public float _f_avatar_slot_ani_exp_time = 0.5f;
	public float _f_item_slot_ani_time = 0.5f;
	/// <summary>
	/// Duration, in unscaled seconds, of the progress bar draining from 1 to 0; set_effect_ani_item
	/// divides it by _f_effect_ani_speed_increase.
	/// </summary>
	public float _f_progress_time = 100.3f;

	public float _f_effect_ani_speed_increase = 2.0f;

	//	max avatar
	int 			_i_result_avatar_count_max;

	//	avatar animation complate count
	int				_i_avatar_slot_ani_count;

	//	test
	public int _test_grade = 3;

	public ui_label_move _label_move;
	//-------------------------------------

	//------------------------------------------------------
	//
	//	standard function
	//
	//------------------------------------------------------
	void Awake() {
		// Static labels are set on wake, and this reads mgr_ingame.singleton._info_quest, so the
		// quest must be set before the panel is created.
		initialize_static_text();

		mgr_gui.adjust_depth_widget( _widget.gameObject, 0 );
	}

	// Use this for initialization
	void Start () {

		if( null != mgr_input.singleton )	mgr_input.singleton.set_main_eff_cam( false );

	}
	
	// Update is called once per frame
	void Update () {
		// Both flags are one-shot: each triggers its action once and is then cleared.
		if( _b_test_grade ) {
			_b_test_grade	= false;
			test_grade();
		}

		if( _update_shake ) {
			request_shake_frame();
			_update_shake = false;
		}
		if( true == _b_init )	return;
	}

	//------------------------------------------------------
	//	intialize, finalize
	//------------------------------------------------------
	private void initialize_static_text() {
		_label_retry.text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.RETRY );
		_label_next.text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.NEXT_AREA );
		_label_exit.text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.EXIT_BUTTON );
		_lbl_weapon.text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.ITEM_CATEGORY_WEAPON );

		// Boss fights hide the continue button, so the ad-for-continue path is not offered there.
		if(mgr_ingame.singleton._info_quest.info_gameplay_type == ZENVOVIA.e_gameplay_type.BOSS)
		{
			_btn_continue.SetActive(false);
		}
		
	}

	/// <summary>
	/// Must run before the panel's first Update. Without a self control it logs an error and
	/// returns, leaving the panel unfilled and the game unpaused.
	/// </summary>
	public	void	initialize__before_first_update( bool p_success ) {
		_button_next.SetActive( false );

		obj_control	_z_self	= mgr_obj.singleton.get_self_control();
		if( null == _z_self ) {
			log_reporter.ReportError( "null == _z_self" );
			return;
		}

		set_success( p_success );

		// Win or loss content is chosen from _b_success, which set_success has just written.
		set_info__normal_dungeon( p_success );

		// Pauses gameplay under the panel; finish restores timeScale to 1, while
		// finish_without_go_lobby leaves it unchanged.
		Time.timeScale	= 0.0f;

		delete_char_info();
	}

	private void set_info__normal_dungeon( bool p_success ) {
		_quest	= mgr_ingame.singleton._info_quest;

		// init panel
		_content_new.SetActive( true );

		_content_new_normal.SetActive( true );

		if( _b_success ) {
			set_text_win__normal_dungeon();
		}
		else {
			set_text_lose__normal_dungeon();

			// A loss calls decrease_stamina and then writes the resulting stamina to local
			// storage.
			FenteRio.web.singleton._user_info.decrease_stamina();
			mgr_storage.singleton.set_stamina( (int)(FenteRio.web.singleton._user_info._stamina) );

		}
		mgr_gui.adjust_depth_widget( _widget.gameObject, 0 );
	}

	
	public	void	on_press_button() {
		if( null != mgr_input.singleton )	mgr_input.singleton.set_lock_control( true );
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the children stay in place and the index
	/// loop over the count taken beforehand reaches each one.
	/// </summary>
	private void delete_char_info() {

		int childCount = mgr_gui.singleton.m_ui_3d_anchor.transform.childCount;
		for( int i = 0; i < childCount; ++i ) {
			GameObject.Destroy( mgr_gui.singleton.m_ui_3d_anchor.transform.GetChild(i).gameObject );
		}
	}

	// weapon - upgrade
	public void on_weapon() {
		// Tears down the battle scene and the previews, ends the game, opens the main menu at
		// depth 15, calls on_upgrade on it, and then closes this panel.
		if( null != mgr_loader.singleton._db_scene ) {
			GameObject _z_scene	= mgr_loader.singleton._db_scene.transform.gameObject;
			GameObject.Destroy( _z_scene );
		}

		// destroy_char_info
		delete_char_info();

		mgr_ingame.singleton.End_Game();

		int _i_depth 	= 15;
		mgr_gui.singleton.request_main_menu( _i_depth );
		mgr_gui.singleton.disappear_hud();

		mgr_gui.singleton._pl_main_menu.on_upgrade();

		request_finish();
	}

	//continue
	public void on_continue() {
		mgr_ingame.singleton.Continue_Game();

		request_finish();
	}
	public void on_view_ad() {
		// CompareTo above 0 means the stored time is still later than now, so the button does
		// nothing until that time passes.
		if (mgr_gui.singleton._last_view_ad_time.CompareTo(System.DateTime.Now) >0 ) return; // restriction time
		
		//	ad by unity
		if( ! mgr_ad_plugin.singleton.request_unity_ads_by_callback(this.HandleShowResult) ) {
			// When the request fails, only an error is logged and the game is not continued.
			Debug.LogError( "Unity Advertisement.IsReady :::: NOT READY" );
		}        
	}

	
	/// <summary>
	/// Handles the result of the fallback ad; a failure here only logs an error, so there is no
	/// further fallback.
	/// </summary>
	private void HandleShowResult_by_Admob(ShowResult result)
	{
		if (result == ShowResult.Finished) 
		{
			on_continue();
	    } 
		else if (result == ShowResult.Skipped) 
		{
			Debug.Log ("video was skipped - Do Not reward the player.");
	    }
		else if (result == ShowResult.Failed) 
		{
			Debug.LogError ("Video failed to show");
	    }
	}	
	/// <summary>
	/// Only a finished video grants the continue. A skipped one gives nothing, and a failed one is
	/// retried once through AdMob.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished) 
		{
			on_continue();
	    } 
		else if (result == ShowResult.Skipped) 
		{
			Debug.Log ("video was skipped - Do Not reward the player.");
	    }
		else if (result == ShowResult.Failed) 
		{
			Debug.LogError ("Video failed to show");
			 //	admob		
            mgr_ad_plugin.singleton.show_admob(this.HandleShowResult_by_Admob);        
		}
		
	}	

	// exit
	public void on_exit() {
		// destroy battle scene
		if( null != mgr_loader.singleton._db_scene ) {
			GameObject _z_scene	= mgr_loader.singleton._db_scene.transform.gameObject;
			GameObject.Destroy( _z_scene );
		}

		// destroy_char_info
		delete_char_info();

		mgr_ingame.singleton.End_Game();

		int _i_depth 	= 15;
		mgr_gui.singleton.request_main_menu( _i_depth );
		mgr_gui.singleton.disappear_hud();
		request_finish();
	}

	// retry
	public void on_retry() {
		// Stamina is unsigned, so zero is its only empty value; the player gets a message and
		// nothing is torn down.
		if( 0 == FenteRio.web.singleton._user_info._stamina ) {
			string	_msg_text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_CANNOT_START_QUEST_DUE_TO_NOT_ENOUGH_STAMINA );
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, _msg_text, e_ui_msg._e_ok );
			return;
		}

		mgr_gui.singleton.request_req_loading( 4.0f );

		// destroy_char_info
		delete_char_info();

		mgr_gui.singleton.disappear_hud();

		// Replays the quest still held in mgr_ingame.singleton._info_quest.
		Init_dungeon();

		mgr_gui.singleton.web_pause_stop();
		base.request_finish();
	}

	// next
	public void on_next() {
		if( 0 == FenteRio.web.singleton._user_info._stamina ) {
			string	_msg_text	= table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.MSG_CANNOT_START_QUEST_DUE_TO_NOT_ENOUGH_STAMINA );
			mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, _msg_text, e_ui_msg._e_ok );
			return;
		}

		mgr_gui.singleton.request_req_loading( 4.0f );

		mgr_ingame.singleton.set_complete_state();

		// destroy_char_info
		delete_char_info();

		info_quest	_info_open_quest	= table_quest.singleton.find_quest( _quest.info_open_quest );

		mgr_gui.singleton.disappear_hud();

		Init_dungeon();

		mgr_gui.singleton.web_pause_stop();
		base.request_finish();
	}

	//prev
	public void on_prev() {
		obj_control _z_self = mgr_obj.singleton.get_self_control();
		if( null == _z_self ) {
			log_reporter.ReportError( "null == _z_self" );
			return;
		}
		_z_self.ready_to_battle__my_team();

		info_quest	_info_request_quest	= table_quest.singleton.find_quest( _quest.info_request_quest );
		// Returns without closing the panel when the table has no such quest, though the team has
		// already been readied.
		if( null == _info_request_quest ) {
			return;
		}

		request_finish();
		// The quest must be swapped before Init_dungeon, which reads
		// mgr_ingame.singleton._info_quest to pick the scene.
		mgr_ingame.singleton._info_quest = _info_request_quest;
		Init_dungeon();
		return;
	}

	void Init_dungeon()
	{
		// When the quest has no form, no scene is requested, but the HUD is still requested.
		info_quest_form quest_form = table_quest_form.singleton.find_quest_form(mgr_ingame.singleton._info_quest.info_id);
		if( null != quest_form ) {
            mgr_loader.singleton.request_next_scene(quest_form.load_scene, e_panel_type._e_invalid);
        }

		mgr_gui.singleton.request_hud();
	}

	//------------------------------------------------------
	//	custom function - result
	//------------------------------------------------------
	private void set_clear_grade() {
		// The loop index carries over: the first loop shows stars below the grade and replays
		// their tweens, and the second hides the rest. Example: grade 2 with a maximum of 3 shows
		// stars 0 and 1 and hides star 2.
		int _i_loop		= 0;
		int _i_grade	= mgr_ingame.singleton._dungeon_clear_grade;
		for( ; _i_loop < _i_grade; ++_i_loop ) {
			_sprite_star_list[_i_loop].gameObject.SetActive( true );
			UITweener[]	_list	= _sprite_star_list[_i_loop].gameObject.GetComponents<UITweener>();
			for( int j = 0; j < _list.Length; j++ ) {
				_list[j].enabled = true;
				_list[j].ResetToBeginning();
			}
		}
		for( ; _i_loop < Constant.Logic._max_dungeon_clear_grade; ++_i_loop ) {
			_sprite_star_list[_i_loop].gameObject.SetActive( false );
		}
	}

	private void set_text_win__normal_dungeon() {
		_content_new_normal_victory.SetActive( true );
		_content_new_normal_lose.SetActive( false );
		_button_next.SetActive( true );
		if( null != _content_new_normal_lose_title ) {
			_content_new_normal_lose_title.SetActive( false );
		}

		set_clear_grade();

		// Rewards are added to the user's totals. Only coin and cash are written to storage here,
		// while stamina appears only as a shown gain.
		List<FenteRio.st_content_create>	_lst_reward	= mgr_ingame.singleton._list_reward_item;
		int		_i_coin		= mgr_ingame.singleton._reward_coin;

		FenteRio.web.singleton._user_info._coin		+= (ulong)_i_coin;
		FenteRio.web.singleton._user_info._cash		+= (ulong)mgr_ingame.singleton._reward_ruby;
		FenteRio.web.singleton._user_info._stamina	+= (ulong)mgr_ingame.singleton._reward_stamina;

		mgr_storage.singleton.set_gold( (int)(FenteRio.web.singleton._user_info._coin) );
		mgr_storage.singleton.set_cash( (int)(FenteRio.web.singleton._user_info._cash) );

		// The labels show the gains, not the new totals; a reward of 120 coins reads +120.
		_label_new_gold.text		= string.Format( "+{0}", _i_coin );
		_label_new_cash.text		= string.Format( "+{0}", mgr_ingame.singleton._reward_ruby );
		_label_new_stamina.text		= string.Format( "+{0}", mgr_ingame.singleton._reward_stamina );

		set_victory_items( _lst_reward );
	}

	private void set_victory_items( List<FenteRio.st_content_create> p_reward_list ) {
	}

	/// <summary>
	/// Syncs the user's content with the reward list, then creates an avatar container or adds an
	/// inventory item for each entry. Other content types are skipped, and a null or empty list
	/// skips the loop.
	/// </summary>
	private void update_inven( List<FenteRio.st_content_create> p_reward_list ) {
		FenteRio.web.singleton._user_info.sync_st_content_create_list( p_reward_list );

		if( (null != p_reward_list) && (0 < p_reward_list.Count) ) {
			obj_control	_z_self	= mgr_obj.singleton.get_self_control();
			foreach( FenteRio.st_content_create _st_content in p_reward_list ) {
				if( FenteRio.e_content_type.e_avatar == _st_content._e_content_type ) {
					obj_container	_con	= obj_control.create_avatar_container_with_st_content_create( _st_content );
				}
				else if( FenteRio.e_content_type.e_item == _st_content._e_content_type ) {
					storage_item	_storage_item	= new storage_item();
					_storage_item._db_id	= _st_content._id;
					_storage_item.set_item_table_id( (int)_st_content._code );
					mgr_inven.singleton.create_and_add_item_from_storage_item( obj_control.get_user_aid(), _storage_item, null );
				}
			}
		}
	}

	/// <summary>
	/// Maps a drop type to a content type; any other value gives e_invalid.
	/// </summary>
	private FenteRio.e_content_type get_create_content_type( drop_elem.e_type p_type ) {
		switch( p_type ) {
		case drop_elem.e_type._ava:
			return FenteRio.e_content_type.e_avatar;
		case drop_elem.e_type._item:
			return FenteRio.e_content_type.e_item;
		case drop_elem.e_type._coin:
			return FenteRio.e_content_type.e_coin;
		}
		return FenteRio.e_content_type.e_invalid;
	}

	private void set_text_lose__normal_dungeon() {
		_content_new_normal_victory.SetActive( false );
		_content_new_normal_lose.SetActive( true );
		if( null != _content_new_normal_lose_title ) {
			_content_new_normal_lose_title.SetActive( true );
		}

		util_common.set_active( _label_defeat_msg.gameObject, false );

		ZENVOVIA.e_quest_type	_e_quest_type	= _quest.info_quest_type;
		// A loss has no reward sequence, so the reward step is marked finished at once.
		_b_reward_finish	= true;
	}


	//------------------------------------------------------
	//	game life cycle
	//------------------------------------------------------
	public	void on_shake_frame_0() {
		if( null == _o_frame )	return;

		// Stopping first keeps a new punch from stacking on one that has not finished.
		iTween.Stop( _o_frame );
		iTween.PunchPosition( _o_frame, _v_amount, _t_shake );


		util_fx_auto_destruct _cur_effect = mgr_gui.singleton.Create_destruct_effect(_effect_start, _lst_star_effect[0].gameObject.transform);
		mgr_gui.singleton.set_destruct_effect_depth(_cur_effect, _lst_star_effect[0], 1);

		
		mgr_sound.singleton.play_battle_star_result_sound();
		//스타 등급수에 따라 타이밍 조절 - 1개
		int _i_grade	= (int) mgr_quest.singleton._prev_data_for_result._clear_grade;
		// For grade 1 this first star is the last one shown, so its effect carries the
		// start_slot_effect callback and the timings set below.
		if ( _i_grade == 1) {
			_cur_effect._callback_finish = start_slot_effect;
			_cur_effect._life_time = 1f;
			_cur_effect._collback_time = 0.5f;
		}

		mgr_sound.singleton.do_effect_sound_play(81100012, false, 1.0f);
	}

	public	void on_shake_frame_1() {
		if( null == _o_frame )	return;

		iTween.Stop( _o_frame );
		iTween.PunchPosition( _o_frame, _v_amount, _t_shake );


		util_fx_auto_destruct _cur_effect = mgr_gui.singleton.Create_destruct_effect(_effect_start, _lst_star_effect[1].gameObject.transform);
		mgr_gui.singleton.set_destruct_effect_depth(_cur_effect, _lst_star_effect[1], 1);

		mgr_sound.singleton.play_battle_star_result_sound();
		//스타 등급수에 따라 타이밍 조절 - 2개
		int _i_grade	= (int) mgr_quest.singleton._prev_data_for_result._clear_grade;
		// Grade 2 ends on this star, so this effect carries the callback.
		if ( _i_grade == 2) {
			_cur_effect._callback_finish = start_slot_effect;
			_cur_effect._life_time = 1f;
			_cur_effect._collback_time = 0.5f;
		}
		mgr_sound.singleton.do_effect_sound_play(81100012, false, 1.0f);
	}

	public	void on_shake_frame_2() {
		if( null == _o_frame )	return;

		iTween.Stop( _o_frame );
		iTween.PunchPosition( _o_frame, _v_amount, _t_shake );


		util_fx_auto_destruct _cur_effect = mgr_gui.singleton.Create_destruct_effect(_effect_start, _lst_star_effect[2].gameObject.transform);
		mgr_gui.singleton.set_destruct_effect_depth(_cur_effect, _lst_star_effect[2], 1);
		mgr_sound.singleton.play_battle_star_result_sound();
		//스타 등급수에 따라 타이밍 조절 - 3개
		int _i_grade	= (int) mgr_quest.singleton._prev_data_for_result._clear_grade;
		// The third star is the last one possible, so it carries the callback whenever the effect
		// was created, whatever the grade.
		if( null != _cur_effect ) {
			_cur_effect._callback_finish	= start_slot_effect;
			_cur_effect._life_time	= 1f;
			_cur_effect._collback_time	= 0.5f;
		}

		mgr_sound.singleton.do_effect_sound_play(81100012, false, 1.0f);
	}    


	public	void request_shake_frame() {
		if( null == _o_frame )	return;

		// Unlike the on_shake_frame methods, this does not stop a running punch first.
		iTween.PunchPosition( _o_frame, _v_amount, _t_shake );
    }

	//------------------------------------------------------
	//	intialize, finalize
	//------------------------------------------------------
	//		window		: end_panel, start_panel
	//		functional	: start, request_finish, finish
	//------------------------------------------------------
	//	UI initialize, finalize
	//------------------------------------------------------
	public override void end_panel () {
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}

		m_tw_end_alpha.from		= 1.0f;
		m_tw_end_alpha.to		= 0.0f;
		m_tw_end_alpha.ResetToBeginning ();
		m_tw_end_alpha.enabled	= true;

		// Plays the slide from the saved end position back to the start, and the tween calls
		// finish by name when it is done.
		m_tw_end_pos.method		= _tw_e_method;
		m_tw_end_pos.eventReceiver		= base.gameObject;
		m_tw_end_pos.callWhenFinished	= "finish";
		m_tw_end_pos.from		= _v_to;
		m_tw_end_pos.to			= _v_from;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}
	
	/// <summary>
	/// Registers with mgr_gui, hides the HUD background and switches the main effect camera off
	/// before building the panel.
	/// </summary>
	public override void start_panel () {
		mgr_gui.singleton._pl_result	= this;
		mgr_gui.singleton.disappear_hud_bg();
		mgr_input.singleton.set_main_eff_cam( false );


		int
			_i_depth	= 20;
		
		mgr_gui.adjust_depth( base.gameObject, _i_depth );
		
		// The background is created on this panel's layer, one depth step below it, so it sits
		// directly behind; finish destroys it.
		_bg_layer	= mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_bg"
			, e_ui_anchor._e_center
			);
		_bg_layer.layer	= base.gameObject.layer;
		mgr_gui.adjust_depth( _bg_layer, _i_depth - 1 );

		obj_control	_z_self	= mgr_obj.singleton.get_self_control();
		if( null != _z_self ) {
			_z_self.set_eanble_active_team( false );
		}


		// Without both tweens the panel starts at once.
		if( null == m_tw_end_alpha ) {
			start();
			return;
		}
		if( null == m_tw_end_pos ) {
			start();
			return;
		}

		m_tw_end_alpha.from		= 0.0f;
		m_tw_end_alpha.to		= 1.0f;
		m_tw_end_alpha.ResetToBeginning ();
		m_tw_end_alpha.enabled	= true;

		m_tw_end_pos.method		= _tw_s_method;
		m_tw_end_pos.eventReceiver		= base.gameObject;
		m_tw_end_pos.callWhenFinished	= "start";
		// The tween's endpoints are saved so that end_panel can run the slide in reverse.
		_v_from	= m_tw_end_pos.from;
		_v_to	= m_tw_end_pos.to;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void start() {
		mgr_input.singleton.set_main_eff_cam( false );
		base.start();
	}

	// collback query
	public override void request_finish() {
		base.request_finish();
	}

	/// <summary>
	/// Does the same clean-up as finish, but leaves Time.timeScale unchanged.
	/// </summary>
	public void finish_without_go_lobby() {
		if( null != _bg_layer ) {
			GameObject.DestroyObject( _bg_layer );
			_bg_layer	= null;
		}

		// Render-to-texture on the loader camera is switched off as the panel closes.
		dh_camera _i_camera	= mgr_loader.singleton._dh_cam;
		if( null != _i_camera ) {
			_i_camera.set_active_rtt( false );
		}

		base.finish();
	}
	public override void finish() {
		// The game paused under the panel runs again once it is closed.
		Time.timeScale	= 1.0f;

		if( null != _bg_layer ) {
			GameObject.DestroyObject( _bg_layer );
			_bg_layer	= null;
		}

		dh_camera _i_camera	= mgr_loader.singleton._dh_cam;
		if( null != _i_camera ) {
			_i_camera.set_active_rtt( false );
		}

		base.finish();
	}

	//------------------------------------------------------
	//	custom function
	//------------------------------------------------------
	public void test_grade() {
		// Test helper that shows the first _test_grade stars and replays their tweens without
		// hiding the others; _test_grade must not exceed the length of the star list.
		for( int i = 0; i < _test_grade; ++i ) {
			_sprite_star_list[i].gameObject.SetActive( true );
			UITweener[]	_list	= _sprite_star_list[i].gameObject.GetComponents<UITweener>();
			for( int j = 0; j < _list.Length; j++ ) {
				_list[j].enabled = true;
				_list[j].ResetToBeginning();
			}
		}
	}

	//------------------------------------------------------
	//	get / set
	//------------------------------------------------------
	public override Transform get_ui_tf_by_index( int p_idx ) {
		return null;
	}
	public override void apply_ui_by_index( int p_idx ) {
	}
	public override string	type() 				{ return type_name(); }

	/// <summary>
	/// Type key that this panel reports through type().
	/// </summary>
	public static string type_name() 			{ return "pl_result"; }

	public void start_slot_effect() {
		// The coroutine is started by its name string, so renaming the method also requires
		// changing this string.
		StartCoroutine("coroutine_effect_progressbar_ani");
	}
	public void active_avatar_slot_ani() {
		set_level_active();
	}

	void Set_main_info_Active(bool bActive)
	{
		_label_new_gold.gameObject.SetActive( bActive );
		_label_new_cash.gameObject.SetActive( bActive );
		_label_new_stamina.gameObject.SetActive(bActive);
	}

	/// <summary>
	/// Drains the bar from 1 to 0 over _f_progress_time unscaled seconds, then starts
	/// start_avatar_slot_effect by name. Example: with 100.3 s, the bar reads 0.5 after about 50.15
	/// s.
	/// </summary>
	IEnumerator coroutine_effect_progressbar_ani() {
		_effect_progressbar.gameObject.SetActive(true);
		Set_main_info_Active(true);

		_effect_progressbar.value = 1.0f;
		// Unscaled time is used because the panel sets timeScale to 0 while it shows.
		float _z_start_time	= Time.unscaledTime;

		float		fvalue		= 0.0f;
		while(fvalue < 1.0f)
		{
			// The ratio is recomputed from the start time each frame rather than summed, so frame
			// hitches do not make the bar drift.
			float _z_current_time_ratio		= (Time.unscaledTime - _z_start_time) / _f_progress_time;
			fvalue = _z_current_time_ratio;
			_effect_progressbar.value = 1.0f - fvalue;

			yield return null;
		}
		_effect_progressbar.gameObject.SetActive(false);
		StartCoroutine("start_avatar_slot_effect");
	}

	ui_label_move create_label_level_up(GameObject _slot) {
		// Returns null when no label template is assigned.
		if( null == _label_move )	return null;

		// The copy is parented to the slot at unit scale, 30 units below the slot's origin, and is
		// given a target 60 units above the slot's world position along with the values 0.5 and
		// 0.0.
		ui_label_move	_res	= GameObject.Instantiate( _label_move ) as ui_label_move;
		_res.gameObject.transform.parent	= _slot.transform;
		_res.gameObject.transform.localScale	= Vector3.one;
        
        Vector3 pos = Vector3.zero;
        pos.y = -30;
        
		_res.gameObject.transform.localPosition	= pos;
		_res.gameObject.SetActive( true );

		Vector3		_v_to2;
		_v_to2	= _slot.transform.position;
		_v_to2.y += 60.0f;

		_res.set_move_data( _v_to2, 0.5f, 0.0f );
		return _res;
	}

	public void set_effect_ani_item() {
		// Shortens all effect timings by the speed factor. Each call divides again, so two calls
		// with factor 2 quarter them; for example, 100.3 becomes 25.075.
		_f_avatar_slot_ani_time /= _f_effect_ani_speed_increase;
		_f_avatar_slot_ani_exp_time /= _f_effect_ani_speed_increase;
		_f_item_slot_ani_time /= _f_effect_ani_speed_increase;
		_f_progress_time /= _f_effect_ani_speed_increase;
	}

	public void set_level_active() {
	}
}
//--------------------------------------------------------------------
//--------------------------------------------------------------------
// end of file
