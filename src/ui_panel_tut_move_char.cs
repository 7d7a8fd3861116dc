/*
 * Tutorial panel for the character-move step. It locks player control from Start until
 * request_finish, draws at depth 15 and registers itself in mgr_gui when started. Either tween
 * field being null makes start_panel finish instead of starting, and finish turns off the loader
 * camera's render-to-texture before the base teardown.
 */
using UnityEngine;


public class ui_panel_tut_move_char : ui_panel_base
{
	// MonoBehaviour Function
	void Awake()
	{
	}
	
	void Start ()
	{
		mgr_input.singleton.set_lock_control(true);
	}

	void Update()
	{

	}

	// External Function
	public void set_text()
	{
	}

	public override void start_panel()
	{
		int _depth = 15;
		mgr_gui.adjust_depth(gameObject, _depth);

		if (null == m_tw_end_alpha)
		{
			finish();
			return;
		}

		if (null == m_tw_start_scale)
		{
			finish();
			return;
		}

		start();
	}
	
	public override void request_finish()
	{
		mgr_input.singleton.set_lock_control(false);

		base.request_finish();
	}

	public override void end_panel()
	{
		if (null == m_tw_end_alpha)
		{
			finish();
			return;
		}

		if (null == m_tw_start_scale)
		{
			finish();
			return;
		}
		
		finish();
	}

	public override void start()
	{
		mgr_gui.singleton._pl_tut_move_char = this;

		base.start();
	}

	public override void finish()
	{
		// pre. RTT off
		dh_camera _cam = mgr_loader.singleton._dh_cam;
		if (null != _cam)
		{
			_cam.set_active_rtt(false);
		}

		base.finish();
	}
}
