/*
 * Friend-request panel that opens the public event panel when it closes, once per opening. finish
 * calls on_public_event, which m_event_opened guards, so the event panel is created at most once
 * until start_panel clears the flag.
 */
using UnityEngine;

public class ui_panel_request_friend : ui_panel_base
{
	public UILabel m_lbl_explain;

	private bool m_event_opened = false;

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	///////////////////////////////////////////////////////////////////////////////
	//
	public void on_public_event()
	{
		if( m_event_opened )
		{
			return;
		}
		// The flag is set before request_finish, so any reentry through the close path returns at
		// once instead of opening a second event panel.
		m_event_opened = true;

		request_finish();

		GameObject obj_panel = mgr_gui.singleton.create_ui_by_path( "prefabs/ui/event_pub/panel_event", e_ui_anchor._e_center );
		if( null != obj_panel )
		{
			ui_panel_event panel_result = obj_panel.GetComponent< ui_panel_event >();
			if( null != panel_result )
			{
				panel_result.start_panel();
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////////////
	//
	public override void end_panel()
	{
		if( null == m_tw_end_alpha )
		{
			finish();
			return;
		}

		if( null == m_tw_start_scale )
		{
			finish();
			return;
		}
		m_tw_end_alpha.from	= 1f;
		m_tw_end_alpha.to	= 0.0f;
		m_tw_end_alpha.ResetToBeginning();
		m_tw_end_alpha.enabled	= true;

		m_tw_start_scale.eventReceiver	= this.gameObject;
		m_tw_start_scale.callWhenFinished = "finish";
		// The close animation squashes the panel vertically from full height to 1 percent while
		// fading it out, then calls finish.
		m_tw_start_scale.from.x	= 1;
		m_tw_start_scale.from.y	= 1;
		m_tw_start_scale.from.z	= 1;
		m_tw_start_scale.to.x	= 1;
		m_tw_start_scale.to.y	= 0.01f;
		m_tw_start_scale.to.z	= 1;
		m_tw_start_scale.ResetToBeginning();
		m_tw_start_scale.enabled = true;
	}

	public override void start_panel()
	{
		m_event_opened = false;
		base.start_panel();
	}

	public override void start()
	{
		base.start();
	}
	public override void request_finish()
	{
		base.request_finish();
	}
	public override void finish()
	{
		on_public_event();

		base.finish();
	}
}
