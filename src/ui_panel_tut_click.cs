/*
 * Tutorial panel that points a marker at a UI element chosen by a quest condition. set_info
 * supplies the owner panel and the condition and marks the condition complete. Update then polls
 * the owner each frame for the transform matching the condition's code, and on a match moves
 * _ui_index there and shows it. Player control stays locked from Start until request_finish.
 * Depth, tween checks and the render-to-texture shutdown match the other tutorial panels.
 */
using UnityEngine;


public class ui_panel_tut_click : ui_panel_base
{
	public GameObject _ui_index = null;

	public qt_condi _condi = null;
	public ui_panel_base _pl_ui = null;

	public Transform _tf_target = null;
	public bool _b_select_target = false;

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
		// The search ends after the first match, so the marker stays at that position even if the
		// target moves later.
		if (_b_select_target)
			return;

		if (null != _pl_ui && null != _condi)
		{
			// Returns null until the owner can resolve the code, so the lookup simply repeats next
			// frame.
			_tf_target = _pl_ui.get_ui_tf_by_index(_condi._code);

			// 원하는 화살표 기준 노드
			if (null != _tf_target)
			{
				_ui_index.transform.position = _tf_target.position;
				
				// 활성화 플래그
				_ui_index.SetActive(true);

				_b_select_target = true;
			}			
		}
	}
	
	// External Function
	public void set_info(ui_panel_base p_owner, qt_condi p_condi)
	{
		Debug.Log("ui_panel_tut_click : set_info");
		_pl_ui = p_owner;
		_condi = p_condi;

		_condi._complete = true;
	}
	
	public void query_ui(ui_panel_base p_ui)
	{
		if (_condi != null)
		{
			_condi._complete = true;
		}
	}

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
		mgr_gui.singleton._pl_tut_click = this;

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
