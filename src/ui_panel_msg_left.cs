/*
 * Short-lived message panel that shows an owner's info, holds for _t_hold seconds and then closes
 * itself. start_panel registers it with mgr_gui at depth 10 and plays a fade and a slide whose end
 * calls start by name. start arms the timer that Update counts up to the request_finish call.
 * request_hide and request_show slide the panel between the positions saved in start_panel, while
 * end_panel fades and slides it out and calls finish by name.
 */
using UnityEngine;

public class ui_panel_msg_left : ui_panel_base {
	//------------------------------------------------------
	//	public field
	//------------------------------------------------------
	public	query_empty		_query;

	/// <summary>
	/// Seconds the message stays after start before it closes itself.
	/// </summary>
	public	float		_t_hold		= 1.5f;

	public	obj_container	_con_owner;

		float			_t_cur;
		/// <summary>
		/// Set by start and cleared when the close is requested; Update only counts time while it
		/// is true, so the timer fires once.
		/// </summary>
		bool			_b_disappear= false;

	//------------------------------------------------------
	//
	//	standard function
	//
	//------------------------------------------------------
	void Awake() {
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if( false == _b_disappear )	return;

		// Time.deltaTime is scaled time, so the hold does not advance while Time.timeScale is 0.
		_t_cur	+= Time.deltaTime;
		// Example: with _t_hold 1.5 and about 0.0167 s per frame, the close is requested on
		// roughly the 90th frame after start.
		if( _t_cur > _t_hold ) {
			_t_cur		= 0.0f;
			_b_disappear	= false;
			request_finish();
		}
	}

	//------------------------------------------------------
	//
	//	custom function
	//
	//------------------------------------------------------
	public void set_info( obj_container p_con ) {
		// Stores the owner container; p_con must not be null, since its _char field is read.
		_con_owner		= p_con;
		storage_char	_z_char		= p_con._char;
	}

	//------------------------------------------------------
	//	UI initialize, finalize
	//------------------------------------------------------
	public override void request_hide() {
		// Ignored before start has run and once closing has been requested, so a hide cannot cut
		// into the close animation.
		if( false == m_b_start )	return;
		if( true == m_b_request_finish )	return;

		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}
		// Only the slide plays here, from the shown position back to the start one; the tween's
		// end callback is left as it was last set.
		m_tw_end_pos.method		= _tw_e_method;
		m_tw_end_pos.from		= _v_to;
		m_tw_end_pos.to			= _v_from;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void request_show() {
		if( false == m_b_start )	return;
		if( true == m_b_request_finish )	return;

		// Unlike request_hide, only the position tween is checked, since only the slide plays.
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}
		m_tw_end_pos.method		= _tw_s_method;
		m_tw_end_pos.from		= _v_from;
		m_tw_end_pos.to			= _v_to;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void end_panel() {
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

		m_tw_end_pos.method		= _tw_e_method;
		m_tw_end_pos.eventReceiver		= base.gameObject;
		m_tw_end_pos.callWhenFinished	= "finish";
		m_tw_end_pos.from		= _v_to;
		m_tw_end_pos.to			= _v_from;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void start_panel() {
		int _i_depth = 10;

		mgr_gui.adjust_depth( base.gameObject, _i_depth );

		mgr_gui.singleton._pl_msg_left	= this;

		// If either tween is missing, the message is closed at once rather than shown.
		if( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		if( null == m_tw_end_pos ) {
			finish();
			return;
		}

		m_tw_end_alpha.from		= 0.0f;
		m_tw_end_alpha.to		= 1.0f;
		m_tw_end_alpha.ResetToBeginning ();
		m_tw_end_alpha.enabled	= true;

		m_tw_end_pos.method		= _tw_s_method;
		m_tw_end_pos.eventReceiver		= base.gameObject;
		m_tw_end_pos.callWhenFinished	= "start";
		// Saving the tween's endpoints lets request_hide, request_show and end_panel replay the
		// slide in either direction.
		_v_from	= m_tw_end_pos.from;
		_v_to	= m_tw_end_pos.to;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void start() {
		_b_disappear	= true;
		base.start();
	}

	//  collback query
	public override void request_finish() {
		// Returns early once a close has been requested, so the timer and other callers cannot
		// both clear mgr_gui and run the base close.
		if( m_b_request_finish	==	true ) 	return;

		mgr_gui.singleton._pl_msg_left	= null;

		base.request_finish();
	}

	public override void finish() {
		base.finish();
	}
}
//	end of file
