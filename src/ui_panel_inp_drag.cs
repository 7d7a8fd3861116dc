using UnityEngine;


/// <summary>
/// Full-screen input panel that turns drags into orbit-camera rotation.
/// </summary>
public class ui_panel_inp_drag : ui_panel_base {

	public	pr_camera _orbit_cam = null;
	private bool _b_press = false;

	// Use this for initialization
	void Start () {
		if( mgr_loader.singleton != null ){
			dh_camera dhCam = mgr_loader.singleton._dh_cam;
			if( null != dhCam ) {
				_orbit_cam = dhCam._orbit_cam;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnPress(bool isPressed)
	{
		_b_press = isPressed;
	}


	/// <summary>
	/// Ignored unless a press is held. Each drag axis replaces the velocity rather than adding to
	/// it, scaled by the camera speed times 0.02. For example, xSpeed 250 with a 4-pixel drag gives
	/// velocityX 20.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (null == _orbit_cam) return;

		if(!_b_press) return;

		if( Mathf.Abs( delta.x ) > 0.0f )
		{
			_orbit_cam.velocityX = 0.0f;
			
			_orbit_cam.velocityX += _orbit_cam.xSpeed * delta.x * 0.02f;


		}
		if( Mathf.Abs( delta.y ) > 0.0f )
		{
			_orbit_cam.velocityY = 0.0f;
			
			_orbit_cam.velocityY += _orbit_cam.ySpeed * delta.y * 0.02f;
		}
		
	}
	
	/// <summary>
	/// The default of 25 is overwritten by the popup depth from mgr_gui.
	/// </summary>
	public override	void	start_panel() {
		
		int layer = 25;
		layer = mgr_gui.singleton.get_popup_depth();
		mgr_gui.adjust_depth( gameObject, layer );

		mgr_gui.singleton._pl_inp_drag = this;

		start();
	}

	public override	void	start() {
		
	}

	public override		void	request_finish() {

		mgr_gui.singleton._pl_inp_drag = null;

		base.request_finish();
	}

	public override		void	end_panel() {
		
		finish();
	}
	
	public override		void	finish() {
		base.finish();
	}


}
