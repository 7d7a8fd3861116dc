/*
 * Shows the tutorial arrow panel at GUI depth 15 and registers it as mgr_gui's current arrow panel
 * when started. Either tween field missing makes start_panel finish at once instead of starting.
 * finish switches off the loader camera's render-to-texture before the base teardown runs.
 */
using UnityEngine;


public class ui_panel_tut_arrow : ui_panel_base
{
	// MonoBehaviour Function
	void Awake()
	{
	}
	
	void Start ()
	{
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
		mgr_gui.singleton._pl_tut_arrow = this;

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
