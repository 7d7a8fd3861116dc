/*
 * Runs the lobby's top panel. While it is pressed, input is locked, and it is unlocked on release.
 * start_panel fades the panel in and plays its position tween, storing that tween's endpoints so
 * end_panel can play the same motion in reverse. If either tween is missing, the panel finishes at
 * once. finish runs the _query callback before the base finish.
 */
using UnityEngine;
using System.Net.Mail;

public class ui_panel_lobby_top : ui_panel_base
{
	//네트워크가 끊겼을 경우 처리
	public query_empty _query = null;
	public ui_panel_lobby_top() {}

	private void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

	public void on_press()
	{
		if ( null != mgr_input.singleton )
		{
			mgr_input.singleton._lock = true;
		}
	}
	
	public void on_release()
	{
		if ( null != mgr_input.singleton )
		{
			mgr_input.singleton._lock = false;
		}
	}
	
	public override void end_panel()
	{
		// With no alpha or position tween there is nothing to animate, so the panel closes without
		// a transition.
		if ( null == m_tw_end_alpha ) { finish(); return; }
		if ( null == m_tw_end_pos ) { finish(); return; }
		
		m_tw_end_alpha.from = 1.0f;
		m_tw_end_alpha.to = 0.0f;
		
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		
		m_tw_end_pos.method = _tw_e_method;
		m_tw_end_pos.eventReceiver = gameObject;
		// When the position tween ends, NGUI calls "finish" by name on this gameObject, so the
		// panel closes only after the move-out completes.
		m_tw_end_pos.callWhenFinished = "finish";
		
		// The endpoints are swapped, using the values start_panel captured, so the panel slides
		// back to where it started.
		m_tw_end_pos.from = _v_to;
		m_tw_end_pos.to = _v_from;
		
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}

	public override void start_panel()
	{
		int depth = 10;
		mgr_gui.adjust_depth(gameObject, depth);
		
		if ( null == m_tw_end_alpha ) { finish(); return; }
		if ( null == m_tw_end_pos ) { finish(); return; }
		
		m_tw_end_alpha.from = 0.0f;
		m_tw_end_alpha.to = 1.0f;
		
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled = true;
		
		m_tw_end_pos.method = _tw_s_method;
		m_tw_end_pos.eventReceiver = gameObject;
		// When the slide-in completes, "start" is called by name on this gameObject.
		m_tw_end_pos.callWhenFinished = "start";
			
		_v_from = m_tw_end_pos.from;
		_v_to = m_tw_end_pos.to;
		
		m_tw_end_pos.ResetToBeginning();
		m_tw_end_pos.enabled = true;
	}
	
	public override void start()
	{
		base.start();
	}
	
	public override void request_finish()
	{
		if ( null != mgr_gui.singleton )
		{
		}
		
		base.request_finish();
	}
	
	public override void finish()
	{
		if ( mgr_gui.singleton != null )
		{
		}
		
		// The callback runs before base.finish, while the panel is still live.
		if( _query != null )
			_query();
		
		base.finish();
	}
}
