/*
 * Shows the running reward tallies for a battle (coin, ruby, stamina, chest count and kills) and
 * copies coin, ruby and stamina into mgr_ingame's reward fields, so the game side reads the same
 * totals the labels show. Callers raise tallies through the request_*_up methods, and reset()
 * zeroes them. Stage-indexed drop lists are read at _cur_stage, which next_stage and set_stage
 * move. start_panel registers the panel with mgr_gui and turns the main effect camera off; finish
 * turns it back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ui_panel_hud_reward : ui_panel_base {
		
	public	query_empty					_query;

	public	UILabel						_lbl_gold;
	public	UILabel						_lbl_ruby;
	public	UILabel						_lbl_stamina;
	public	UILabel						_lbl_treasure_chest;
	public	UILabel						_lbl_kill;

	public	GameObject					_ui_gold;
	public	GameObject					_ui_treasure_chest;

	public	GameObject					_ui_gold_bg;
	public	GameObject					_ui_treasure_chest_bg;

	public	GameObject					_ui_stop;

	public	int 						_coin = 0;
	public	int 						_ruby = 0;
	public	int 						_stamina = 0;
	public	int							_chestbox	= 0;

	public	int							_cur_stage	= -1;
	public	int							_max_stage	= 0;

	public  FenteRio.st_expect_reward		_expect_reward;
	public	uint						_max_coin;

	public	List<manual_drop_info>		_lst_drop = new List<manual_drop_info>();
	public	List<drop_elem>				_lst_drop_coin = new List<drop_elem>();
	public	List<GameObject>			_lst_drop_obj = new List<GameObject>();

	public	Vector3						_v_amount = Vector3.one;
	public	float						_t_shake = 0.5f;

	public	List<ui_slot_anim>			_lst_slot_anim = new List<ui_slot_anim>();

	public	bool						_b_save_expire = false;

	public	float						_t_save_time_scale = 0.0f;

	public	obj_evt_effect				_evt_eff_coin;
	public	obj_evt_effect				_evt_eff_ruby;
	public	obj_evt_effect				_evt_eff_stamina;
	public	obj_evt_effect				_evt_eff_box;

	bool								_b_eff_coin		= false;
	bool								_b_eff_ruby		= false;
	bool								_b_eff_stamina	= false;
	bool								_b_eff_box		= false;

	bool								_b_stop_msg		= false;

	public	GameObject					_frame_preview;
	public	GameObject					_frame_preview_edit;

	public	bool						_b_preview		= false;
	
	private	void	Awake() {
	}

	private	void	Start() {
		_lbl_kill.text = mgr_ingame.singleton._kill_mob_count.ToString();
		StartCoroutine("RefreshData");
	}
	

	private	void	Update() {
		

	}

	/// <summary>
	/// Loops for as long as the coroutine runs, so the kill label follows mgr_ingame's count with
	/// at most a 0.2 s lag. Start also writes the label once, so it is right before the first tick.
	/// </summary>
	IEnumerator	RefreshData() {

		bool	bLoop = true;

		mgr_gui.singleton.bRefresh = true;
		while( bLoop ) {
		
			_lbl_kill.text = mgr_ingame.singleton._kill_mob_count.ToString();
			yield return new WaitForSeconds(0.2f);
		}

	}
	

	public	void	on_press() {
	}

	public	void	on_press_stop() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	/// <summary>
	/// Control is unlocked first because the press handler locked it. The prompt's yes/no answers
	/// call ok_quit_process or cancel_quit_process on this object by name, and timeScale 0 freezes
	/// the game while the prompt is up.
	/// </summary>
	public	void	on_release_stop() {

		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}


		string	v_str = table_coding_string.singleton.get_coding_string( ZENVOVIA.e_coding_string.EXIT_BUTTON );

		mgr_gui.singleton.show_msg( e_ui_msg_type._e_normal, v_str, e_ui_msg._e_yes_no, gameObject, "ok_quit_process", "cancel_quit_process" );

		Time.timeScale = 0.0f;

	}

	/// <summary>
	/// Drops the loaded scene object if there is one, charges one stamina and stores the new value,
	/// ends the game and asks mgr_gui for the main menu. Unregistering this panel through
	/// request_finish comes last.
	/// </summary>
	public	void	ok_quit_process() {

		if( mgr_loader.singleton._db_scene != null ) {
			Destroy(mgr_loader.singleton._db_scene.transform.gameObject);
		}

		FenteRio.web.singleton._user_info.decrease_stamina();
		mgr_storage.singleton.set_stamina( (int)FenteRio.web.singleton._user_info._stamina );
		mgr_ingame.singleton.End_Game();

		int quitScene = 15;
		mgr_gui.singleton.request_main_menu( quitScene );		

		request_finish();
	}

	/// <summary>
	/// Restores the battle's speed: 2x while it is on, else 1.
	/// </summary>
	public	void	cancel_quit_process( ) {

		Time.timeScale = mgr_gui.singleton._b_2x ? mgr_gui.singleton._val_2x : 1.0f;

	}



	public	void	next_stage() {
		
		_cur_stage++;
	}
	
	public	void	set_stage( int p_stage ) {
	
		_cur_stage = p_stage;
	}

	public	int		get_cur_stage() {
		return _cur_stage;
	}

	/// <summary>
	/// Returns null when no stage is set (_cur_stage -1) or the index is past the end of the list.
	/// For example, with 3 entries stage 2 gives the last entry and stage 3 gives null.
	/// </summary>
	public	manual_drop_info	request_reward() {

		if( _cur_stage < 0 ) {
			return null;
		}

		if( _lst_drop.Count <= _cur_stage || _lst_drop.Count == 0 ) {
			return null;
		}

		return _lst_drop[_cur_stage];
	}

	/// <summary>
	/// Uses the same bounds rule as request_reward, applied to the coin drop list.
	/// </summary>
	public	drop_elem	request_element() {

		if( _cur_stage < 0 ) {
			return null;
		}

		if( _lst_drop_coin.Count <= _cur_stage || _lst_drop_coin.Count == 0 ) {
			return null;
		}

		return _lst_drop_coin[_cur_stage];		
	}

	
	/// <summary>
	/// The tally only grows when the label exists. Each call flips the box effect: an inactive
	/// effect is shown, while an active one is hidden and _b_eff_box is set, which makes
	/// on_finish_eff_box leave it alone.
	/// </summary>
	public	void	request_chestbox_up( int p_val ) {
		if( _lbl_treasure_chest != null ) {
			_chestbox += p_val;
			_lbl_treasure_chest.text	= string.Format( "{0}", _chestbox );
		}

		if( null != _evt_eff_box ) {
			if( false == _evt_eff_box.gameObject.activeSelf ) {
				_evt_eff_box.gameObject.SetActive(true);
			}
			else {
				_evt_eff_box.gameObject.SetActive(false);
				_b_eff_box = true;
			}
		}
		
	}


	/// <summary>
	/// The chest count is not touched here.
	/// </summary>
	public	void	reset() {

		_coin			= 0;
		mgr_ingame.singleton._reward_coin = 0;
		_lbl_gold.text	= string.Format( "{0}", _coin );
		
		_ruby			= 0;
		mgr_ingame.singleton._reward_ruby = 0;
		_lbl_ruby.text		= string.Format( "{0}", _ruby );
		
		_stamina		= 0;
		mgr_ingame.singleton._reward_stamina = 0;
		_lbl_stamina.text	= string.Format( "{0}", _stamina );

	}

	/// <summary>
	/// With no label the tally stays the same, but the mirror is still written, so _reward_coin
	/// matches _coin. For example, _coin 4 and p_val 3 give 7 on both the label and _reward_coin.
	/// </summary>
	public	void	request_coin_up( int p_val ) {
		
		if( _lbl_gold != null ) {
			_coin += p_val;
			_lbl_gold.text = string.Format( "{0}", _coin );
		}

		mgr_ingame.singleton._reward_coin = _coin;
	}
	
	public	void	request_ruby_up( int p_val ) {
		
		if( _lbl_ruby != null ) {
			_ruby += p_val;
			_lbl_ruby.text = string.Format( "{0}", _ruby );
		}

		mgr_ingame.singleton._reward_ruby = _ruby;
	}

	/// <summary>
	/// Works like request_coin_up, plus the same show/hide flip on the stamina effect as
	/// request_chestbox_up.
	/// </summary>
	public	void	request_stamina_up( int p_val ) {

		if( _lbl_stamina != null ) {
			_stamina += p_val;
			_lbl_stamina.text = string.Format( "{0}", _stamina );
		}

		if( null != _evt_eff_stamina ) {
			if( false == _evt_eff_stamina.gameObject.activeSelf ) {
				_evt_eff_stamina.gameObject.SetActive(true);
			}
			else {
				_evt_eff_stamina.gameObject.SetActive(false);
				_b_eff_stamina = true;
			}
		}
		
		mgr_ingame.singleton._reward_stamina = _stamina;

	}
	
	public	void	on_shake_coin() {
		request_coin_up( 1 );

	}
	
	public	void	on_shake_chestbox() {
		
		request_chestbox_up( 1 );
		
	}

	/// <summary>
	/// Does nothing while _b_eff_coin is set. request_set_test_callback wires this method as the
	/// effect's callback.
	/// </summary>
	public	void	on_finish_eff_coin() {
		
		if( true == _b_eff_coin ) {
			return;
		}

		if( null != _evt_eff_coin ) {
			_evt_eff_coin.gameObject.SetActive(false);
		}

	}

	public	void	on_finish_eff_box() {
		
		if( true == _b_eff_box ) {
			return;
		}

		if( null != _evt_eff_box ) {
			_evt_eff_box.gameObject.SetActive(false);
		}

	}

	public	void	request_set_test_callback() {
		if( null != _evt_eff_coin ) {
			_evt_eff_coin._qy_callback = on_finish_eff_coin;
		}	
	}

	/// <summary>
	/// Plays start_panel's tweens in reverse: alpha goes from 1 to 0 and position from _v_to back
	/// to _v_from, and finish runs when the tween ends. If either tween is missing, the panel
	/// finishes at once.
	/// </summary>
	public override	void	end_panel() {
		
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}
		
		m_tw_end_alpha.from	= 1.0f;
		m_tw_end_alpha.to	= 0.0f;
		
		m_tw_end_alpha.ResetToBeginning();
		
		m_tw_end_alpha.enabled = true;

		
		m_tw_end_pos.method	= _tw_e_method;
		
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "finish";
		m_tw_end_pos.from	= _v_to;
		m_tw_end_pos.to		= _v_from;
		
		
		m_tw_end_pos.ResetToBeginning();

		m_tw_end_pos.enabled = true;
	}
	
	/// <summary>
	/// Registration and depth are applied before the tween checks, so they hold even if the panel
	/// finishes at once. The tween's endpoints are saved for end_panel.
	/// </summary>
	public override	void	start_panel() {

		mgr_input.singleton.set_main_eff_cam( false );

		int layer = 10;
		mgr_gui.adjust_depth( gameObject, layer );	

		
		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton._pl_hud_reward = this;
		}
		
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}

		
		m_tw_end_alpha.from	= 0.0f;
		m_tw_end_alpha.to	= 1.0f;
		
		m_tw_end_alpha.ResetToBeginning();
		
		m_tw_end_alpha.enabled = true;
		
		
		m_tw_end_pos.method	= _tw_s_method;
		
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "start";
		
		_v_from				= m_tw_end_pos.from;
		_v_to				= m_tw_end_pos.to;

		
		m_tw_end_pos.ResetToBeginning();
		
		m_tw_end_pos.enabled = true;

	}
	
	public override	void	start() {

		mgr_sound.singleton.do_music_play( mgr_sound.singleton._bgm_certify, 1.0f );

		base.start();
	}
	
	public override	void	request_finish() {

		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton._pl_hud_reward = null;
		}

		base.request_finish();
	}

	/// <summary>
	/// Turns the main effect camera back on, then fires _query before the base class finishes.
	/// </summary>
	public override	void	finish() {
	
		mgr_input.singleton.set_main_eff_cam( true );

		if( _query != null ) {
			_query();
		}
		base.finish();
	}	
}
