/*
 * Handles the in-battle stop, auto-skill and chat buttons, plus two buttons that set test flags on
 * friendly characters. The stop button pauses the game and the active quest's expiry timer, saving
 * the old values of both, and shows an ok/cancel prompt that calls back into this object by name.
 * Cancel puts the saved values back, while ok leaves the battle and loads the base scene. finish
 * invokes _query.
 */
using UnityEngine;
using System.Collections.Generic;

public class ui_panel_hud_top_right : ui_panel_base {
	
	public 	query_empty		_query;

	public	UILabel			_lbl_auto_skill;
	public	bool			_b_auto_skill;

	public	GameObject		_test_ui;

	public	List<obj_container>	_lst_test_con = new List<obj_container>();
	
	public	bool			_b_save_expire = false;
	
	public	float			_t_save_time_scale = 0.0f;

	private	void	Awake() {
		
	}
	
	private	void	Start() {

	}
	
	
	private	void	Update() {


	}
	
	public	void	on_press_stop() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	/// <summary>
	/// The expiry flag and time scale are saved before they are overwritten because
	/// cancel_quit_process puts exactly these values back.
	/// </summary>
	public	void	on_release_stop() {
		
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}

		obj_quest v_quest = mgr_quest.singleton.get_active();
		if( null != v_quest ) {
			_b_save_expire = v_quest._updat_expire_time;
			v_quest._updat_expire_time = false;
		}

		mgr_input.singleton.set_main_eff_cam( false );

		string	v_str = table_string.singleton.get_string_by_key( 60000070 );

		mgr_gui.singleton.show_msg( e_ui_msg_type._e_quite, v_str, e_ui_msg._e_ok_cancel, gameObject, "ok_quit_process", "cancel_quit_process" );

		_t_save_time_scale = Time.timeScale;
		Time.timeScale = 0.0f;

	}

	/// <summary>
	/// Resets time to normal speed and turns the effect camera back on, stops the blackboard's
	/// field-of-view calculation and pending skill, and sets the player's character to waiting. The
	/// active quest is marked for removal, the base scene is requested with mgr_gui's quit
	/// callback, and the HUD, boss HUD and tutorial notice are hidden.
	/// </summary>
	public	void	ok_quit_process() {
		
		Time.timeScale = 1.0f;
		mgr_input.singleton.set_main_eff_cam( true );
		mgr_blackboard.singleton.set_calc_fov( false );
		mgr_blackboard.singleton.force_finish_pd_skill();
		mgr_input.singleton.reset_selected();

		obj_control v_cha_con = mgr_obj.singleton.get_self_control();
		if( null != v_cha_con ) {
			v_cha_con.change_state_ai( StateID.ai_waiting );
		}

		obj_quest v_quest = mgr_quest.singleton.get_active();
		if( null != v_quest ) {
			Debug.Log(string.Format("ok_quit_process -------------> next {0} ", v_quest.name) );
			v_quest._b_remove = true;
		}

		if( null != mgr_loader.singleton ) {
			mgr_loader.singleton.request_next_scene( mgr_loader.singleton._base_scene, new query_scene( mgr_gui.singleton.quit_process_query_scene ) );
		} 
		
		mgr_gui.singleton.disappear_hud();
		mgr_gui.singleton.disappear_hud_boss();
		mgr_gui.singleton.disappear_tut_notice();

	}

	/// <summary>
	/// Relies on on_release_stop having run first, since it restores the time scale and expiry flag
	/// saved there.
	/// </summary>
	public	void	cancel_quit_process( ) {
		
		Time.timeScale = _t_save_time_scale;

		obj_quest v_quest = mgr_quest.singleton.get_active();
		if( null != v_quest ) {
			v_quest._updat_expire_time = _b_save_expire;
		}

		mgr_input.singleton.set_main_eff_cam( true );
	}

	public	void	on_press_auto_skill() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	/// <summary>
	/// Each release flips the flag, passes it to mgr_gui and sets the label to ON or OFF.
	/// </summary>
	public	void	on_release_auto_skill() {
		
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}

		_b_auto_skill = !_b_auto_skill;
		mgr_gui.singleton.request_auto_skill( _b_auto_skill );
		
		if( true == _b_auto_skill ) {
			if( null != _lbl_auto_skill ) {
				_lbl_auto_skill.text = "ON";
			}
		}
		else {
			if( null != _lbl_auto_skill ) {
				_lbl_auto_skill.text = "OFF";
			}
		}
	}

	public	void	on_press_chat() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	public	void	on_release_chat() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}
	}

	/// <summary>
	/// Refills _lst_test_con with characters whose friendship is friend and sets _test_enemy_ai on
	/// each one. on_release_enemy does the same with _test_enemy.
	/// </summary>
	public	void	on_release_enemy_ai() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}

		_lst_test_con.Clear();
		mgr_quest.singleton.get_char_by_friendship( e_friendship._e_friend, ref _lst_test_con );
		foreach( obj_container v_con in _lst_test_con ) {
			v_con._test_enemy_ai = true;
		}
	}


	public	void	on_release_enemy() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}

		_lst_test_con.Clear();
		mgr_quest.singleton.get_char_by_friendship( e_friendship._e_friend, ref _lst_test_con );
		foreach( obj_container v_con in _lst_test_con ) {
			v_con._test_enemy = true;
		}
	}

	/// <summary>
	/// Runs start_panel's tweens in reverse, then calls finish. If either tween is missing, it
	/// finishes at once.
	/// </summary>
	public override		void	end_panel() {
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
	/// The auto-skill label is set from the current flag before the tween checks, so it is correct
	/// even if the panel finishes at once.
	/// </summary>
	public override		void	start_panel() {

		int layer = 10;
		mgr_gui.adjust_depth( gameObject, layer );	

		if( true == _b_auto_skill ) {
			if( null != _lbl_auto_skill ) {
				_lbl_auto_skill.text = "ON";
			}
		}
		else {
			if( null != _lbl_auto_skill ) {
				_lbl_auto_skill.text = "OFF";
			}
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

	public override		void	start() {
		base.start();
	}

	public override		void	request_finish() {

		base.request_finish();
	}	

	public override		void	finish() {

		if( _query != null ) {
			_query();
		}
		base.finish();
	}	
}
