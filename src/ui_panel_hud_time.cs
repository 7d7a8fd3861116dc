/*
 * Shows the stage number, the mode name, the arrows left and, in timed gameplay types, the
 * remaining time as mm:ss. A coroutine started in Start polls mgr_ingame every 0.5 seconds.
 * start() fills the labels and turns on the active quest's expiry timer before invoking _query.
 * request_finish unregisters the panel, drops _query and resets the quest's expiry time.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class ui_panel_hud_time : ui_panel_base {
		
	public	query_empty					_query;

	public	UILabel						_lbl_remain;
	public	UILabel						_lbl_stage;
	public	UILabel						_lbl_mode;

	public	UILabel						_lbl_arrow_count;

	public	GameObject					_obj_time;

	private	int							_t_old_time;
	private	int							_cur_stage;

	private	void	Awake() {
	}
	
	private	void	Start() {
		
		StartCoroutine( "CheckThread" );
	}
	
	private	void	Update() {

	}

	/// <summary>
	/// The time object is hidden first and shown again only for TIME_SURVIVAL, TIME_KILL and BONUS,
	/// so other modes show no clock.
	/// </summary>
	private	void	InitData() {

		_obj_time.SetActive( false );

		_lbl_stage.text		= string.Format( "STAGE {0}", mgr_ingame.singleton._info_quest.info_stage_num );

		_lbl_mode.text		= string.Format( "{0}", mgr_gui.singleton.get_mode_name( mgr_ingame.singleton._info_quest.info_gameplay_type ) );

		update_left_arrow_count();

		if( ZENVOVIA.e_gameplay_type.TIME_SURVIVAL == mgr_ingame.singleton._info_quest.info_gameplay_type
			|| ZENVOVIA.e_gameplay_type.TIME_KILL == mgr_ingame.singleton._info_quest.info_gameplay_type
			|| ZENVOVIA.e_gameplay_type.BONUS == mgr_ingame.singleton._info_quest.info_gameplay_type ) {

			_obj_time.SetActive( true );
		}

	}

	public	void	reset() {
	
		InitData();
	}

	/// <summary>
	/// Skips the redraw when the value is unchanged, but only while the stored value is above 0, so
	/// a zero clock is redrawn on every tick. For example, 125 s gives 2 min 5 s and renders
	/// "02:05", and 605 renders "10:05".
	/// </summary>
	private	void	update_time() {
		
		int		v_remain	= mgr_ingame.singleton._t_remain;

		if( 0 < _t_old_time  ) {
			if( _t_old_time == mgr_ingame.singleton._t_remain ) {
				return;
			}
		}

		int		v_min		= v_remain / 60;
		int		v_sec		= v_remain % 60;

		string v_str;
		if( v_min < 10 ) {
			v_str = "0" + v_min + ":";
		}
		else {
			v_str = v_min + ":";
		}

		if( v_sec < 10 ) {
			v_str += "0" + v_sec;
		}
		else {
			v_str += v_sec;
		}
		if( null != _lbl_remain ) {
			_lbl_remain.text		= string.Format( "{0}", v_str );
		}


		_t_old_time = v_remain;
	}

	IEnumerator CheckThread() {

		bool	bLoop = true;

		do
		{
			update_left_arrow_count();
			update_time();
			yield return new WaitForSeconds( 0.5f );
		} while( bLoop );
	}


	public	void	on_press_stop() {
		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( true );
		}
	}

	public	void	on_release_stop() {

		if( null != mgr_input.singleton ) {
			mgr_input.singleton.set_lock_control( false );
		}
	}

	public	void	reset_expire_time() {
		
		obj_quest v_quest = mgr_quest.singleton.get_active();
		if( null != v_quest ) {
			v_quest.reset_expire_time();
		}
	}

	/// <summary>
	/// A negative limit is shown as 0.
	/// </summary>
	public void update_left_arrow_count(){

		_lbl_arrow_count.text = mgr_ingame.singleton._limit_arrow_count.ToString ();
		if( mgr_ingame.singleton._limit_arrow_count < 0) {
			_lbl_arrow_count.text =  "0";
		}
	}

	/// <summary>
	/// Runs start_panel's tweens backwards, fading out and moving from _v_to to _v_from, then calls
	/// finish. If either tween is missing, it finishes at once.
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
	/// Registers with mgr_gui before checking the tweens. The position tween's endpoints are saved
	/// for end_panel, and the tween calls start when it ends.
	/// </summary>
	public override		void	start_panel() {
		int layer = 10;
		mgr_gui.adjust_depth( gameObject, layer );	
		
		mgr_gui.singleton._pl_hud_time = this;
		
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

		InitData();

		if( null != mgr_quest.singleton ) {
			obj_quest v_quest = mgr_quest.singleton.get_active();
			if( null != v_quest ) {
				v_quest._updat_expire_time = true;
			}
		}

		if( _query != null ) {
			_query();
		}

		base.start();
	}
	
	/// <summary>
	/// Clears the registration and _query, then resets the active quest's expiry time if there is
	/// an active quest.
	/// </summary>
	public override		void	request_finish() {

		if( null != mgr_gui.singleton ) {
			mgr_gui.singleton._pl_hud_time = null;
		}

		_query				= null;

		reset_expire_time();

		base.request_finish();
	}
	
	public override		void	finish() {
		
		base.finish();
	}
}
