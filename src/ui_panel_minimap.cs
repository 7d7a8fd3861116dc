/*
 * Minimap HUD panel that registers itself with mgr_gui while it is shown and clears that
 * registration when closing. start_panel places it at depth 20, then either starts at once or
 * plays a fade-in and a slide whose end calls start by name. end_panel plays the same tweens in
 * reverse and calls finish by name. finish destroys the background layer and then invokes the
 * _query callback.
 */
using UnityEngine;

public class ui_panel_minimap : ui_panel_base {
	public	query_empty		_query;

	public	GameObject		_bg_layer;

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
	}

	/// <summary>
	/// Runs whenever Unity destroys the object, so the minimap info is removed from mgr_gui on that
	/// path as well.
	/// </summary>
	void OnDestroy() {
		mgr_gui.singleton.remove_info_minimap();
	}

	//------------------------------------------------------
	//	UI initialize, finalize
	//------------------------------------------------------
	public override void end_panel() {
		// Without both tweens there is nothing to animate, so the panel closes at once.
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

		// The slide runs from the saved end position back to the saved start, the reverse of
		// start_panel, and the tween calls finish on this object by name when it is done.
		m_tw_end_pos.method		= _tw_e_method;
		m_tw_end_pos.eventReceiver		= base.gameObject;
		m_tw_end_pos.callWhenFinished	= "finish";
		m_tw_end_pos.from		= _v_to;
		m_tw_end_pos.to			= _v_from;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void start_panel() {
		int _i_depth = 20;

		mgr_gui.adjust_depth( base.gameObject, _i_depth );

		mgr_gui.singleton._pl_hud_minimap	= this;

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
		// The tween's configured endpoints are saved here so that end_panel can play the slide
		// backwards.
		_v_from	= m_tw_end_pos.from;
		_v_to	= m_tw_end_pos.to;
		m_tw_end_pos.ResetToBeginning ();
		m_tw_end_pos.enabled	= true;
	}

	public override void start() {
		obj_control		_z_self	= mgr_obj.singleton.get_self_control();

		base.start();
	}

	// collback, query
	public override void request_finish() {
		// Clears the mgr_gui reference first, so mgr_gui no longer holds this panel once closing
		// has been requested.
		mgr_gui.singleton._pl_hud_minimap = null;

		base.request_finish();
	}

	public override void finish() {
		if( null != _bg_layer ) {
			GameObject.DestroyObject( _bg_layer );
			_bg_layer	= null;
		}

		// _query is an optional callback that runs as the panel closes.
		if( null != _query ) 	_query();

		base.finish();
	}
}
//--------------------------------------------------------------------
//--------------------------------------------------------------------
// end of file
