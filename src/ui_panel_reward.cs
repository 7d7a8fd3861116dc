/*
 * Shows one reward avatar on a panel. set_info hands in a container and starts loading its avatar
 * if needed. Update checks each frame until the load is done, then places the avatar at the
 * scene's gacha transform and aims the render-to-texture camera at its portrait, once. start_panel
 * puts a background layer one depth below the panel and plays a fade-in and a slide that call
 * start. end_panel plays both in reverse and calls finish, which releases the background, the
 * camera, the callback and the avatar.
 */
using UnityEngine;

public class ui_panel_reward : ui_panel_base
{
	
	public obj_container	_con_owner = null;
	public obj_avatar		_ava_owner = null;
	public query_empty _query		 	= null;
	public GameObject		_bg_layer	= null;
	
	/// <summary>
	/// Set once the loaded avatar has been placed. Update returns early after that, and nothing in
	/// this class clears it, so placement runs once per panel.
	/// </summary>
	public bool				_b_init		= false;
	
	public ui_panel_reward() {
		
	}
	
	void Awake() {
		
	}
	
	void Start() {
		
	}
	
	void Update() {
		if ( _b_init == true ) {
			return;
		}
		// While the container is null or still loading, nothing happens and the check repeats next
		// frame.
		if ( _con_owner != null && _con_owner.is_loaded() ) {
			db_scene scene = mgr_loader.singleton._db_scene;
			if ( null != scene ) {
				Transform tf = scene.get_gachar_pos();
				_con_owner.set_move_active( false );
				_con_owner.set_tf( tf );
			}
			
			dh_camera dh_cam = mgr_loader.singleton._dh_cam;
			if ( null != dh_cam ) {
				dh_cam.set_active_rtt( true );
				dh_cam.set_rtt_transfom( _con_owner.get_portrait_tf() );
			}
			
			// Marked done even when the scene or camera was missing, so placement is never retried
			// for this panel.
			_b_init = true;
		}
	}
	
	/// <summary>
	/// A null container leaves the panel with no owner. Update then never initialises, and finish
	/// skips releasing the avatar.
	/// </summary>
	public	void	set_info( obj_container p_con ) {
		_con_owner = p_con;
		if ( null == _con_owner ) {
			return;
		}
		if ( _con_owner.is_loaded() == false ) {
			// The load runs as a coroutine on this panel, spread over frames while Update polls
			// is_loaded. Unity stops it if this panel's GameObject is disabled or destroyed.
			StartCoroutine( _con_owner.load_avatar() );
		}
	}
	
	public	void	on_go_xxx() {
		request_finish();
	}
	
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// UI POSITIONER
	//////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public	override	void	end_panel() {
		// Without both tweens the panel finishes at once, with no fade or slide.
		if ( null == m_tw_end_alpha ) {
			finish();
			return;
		}
		if ( null == m_tw_end_pos ) {
			finish();
			return;
		}
		// FADE
		m_tw_end_alpha.from = 1.0f;
		m_tw_end_alpha.to = 0.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		// POS
		m_tw_end_pos.method = _tw_e_method;
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "finish";
		// Reverses the slide: start_panel saved the tween's endpoints in _v_from and _v_to, so the
		// panel moves from where it arrived back to where it began.
		m_tw_end_pos.from = _v_to;
		m_tw_end_pos.to = _v_from;
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}
	
	public	override	void	start_panel() {
		int depth = 20;
		mgr_gui.adjust_depth( this.gameObject, depth );
		_bg_layer = mgr_gui.singleton.create_ui_by_path( "res_ui_base/panel/panel_bg", e_ui_anchor._e_center );
		// The background takes the panel's layer and is set one depth below it, so it draws
		// underneath the panel.
		_bg_layer.layer = this.gameObject.layer;
		mgr_gui.adjust_depth( _bg_layer, depth-1 );
		
		if ( null == m_tw_end_alpha ) {
			// The background is already created on this path, so finish still has it to destroy.
			start();
			return;
		}
		if ( null == m_tw_end_pos ) {
			start();
			return;
		}
		// FADE
		m_tw_end_alpha.from = 0.0f;
		m_tw_end_alpha.to = 1.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		// POS
		m_tw_end_pos.method = _tw_s_method;
		m_tw_end_pos.eventReceiver = gameObject;
		m_tw_end_pos.callWhenFinished = "start";
		// The endpoints come from the tween as configured and are kept for end_panel.
		_v_from = m_tw_end_pos.from;
		_v_to = m_tw_end_pos.to;
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}
	
	public	override	void	start() {
		base.start();
	}
	
	public	override	void	request_finish() {
		base.request_finish();
	}
	
	public	override	void	finish() {
		if ( null != _bg_layer ) {
			// Cleared after destroying so a second finish does not destroy it again.
			Destroy( _bg_layer );
			_bg_layer = null;
		}
		
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if ( null != dh_cam ) {
			dh_cam.set_active_rtt( false );
		}
		
		if ( _query != null ) {
			_query();
		}
		
		if ( null != _con_owner ) {
			// Avatars outside the active team are unloaded. Team members are only deactivated, so
			// they stay loaded.
			if ( false == _con_owner.is_belong_to_active_team() ) {
				_con_owner.unload_avatar();
			} else {
				_con_owner.set_active( false );
			}
		}
		
		base.finish();
	}
}
