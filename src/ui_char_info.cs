using UnityEngine;

/// <summary>
/// Screen-space bar over a character (hp, level, name); it follows _target through the game and
/// UI cameras each time mgr_gui updates the HUDs.
/// </summary>
public class ui_char_info : ui_hud
{
	public Transform		_target		= null;
	public Camera			_gcam		= null;
	public Camera			_uicam		= null;

	public UIProgressBar	_pb_hp		= null;
	public UILabel			_lbl_level	= null;
	public UILabel			_lbl_name	= null;
	public UILabel			_lbl_ai_info = null;	//!< debug text of the character's AI
	public GameObject		_ui_hud		= null;		//!< shown only while the HUD shows character info

	void Start()
	{
		if( null == _target )
			return;

		// Uses the loader's camera when a loader exists; otherwise it uses the camera that renders
		// the target's layer.
		if( null == mgr_loader.singleton )
		{
			_gcam = NGUITools.FindCameraForLayer( _target.gameObject.layer );
		}
		else
		{
			_gcam = mgr_loader.singleton._dh_cam._camera;
		}
		_uicam = NGUITools.FindCameraForLayer( gameObject.layer );
	}

	void Update()
	{
		if( null == mgr_gui.singleton )
			return;

		// Registers again every frame, and mgr_gui then calls update_ui.
		mgr_gui.singleton.add_hud( this );
	}

	public override void update_ui()
	{
		if( null == _target || null == _gcam || null == _uicam )
			return;

		// Maps the target through viewport space from the game camera to the UI camera. z is
		// zeroed to keep the bar on the UI plane.
		Vector3 v_pos = _uicam.ViewportToWorldPoint( _gcam.WorldToViewportPoint( _target.position ) );
		v_pos.z = 0f;
		transform.position = v_pos;
	}

	//! p_val: hp ratio 0..1
	public void set_hp( float p_val )
	{
		if( null != _pb_hp )
		{
			_pb_hp.value = p_val;
		}
	}

	/// <summary>
	/// p_char must not be null while either label is set.
	/// </summary>
	public void set_info( storage_char p_char )
	{
		if( null != _lbl_level )
		{
			_lbl_level.text = string.Format( "LV.{0}", p_char.get_level() );
		}
		if( null != _lbl_name )
		{
			_lbl_name.text = p_char.get_name();
		}
	}

	public void view_hud_char_info( bool p_b_val )
	{
		if( null != _ui_hud )
		{
			_ui_hud.SetActive( p_b_val );
		}
	}
}
