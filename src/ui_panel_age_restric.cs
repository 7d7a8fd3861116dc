/*
 * Age-restriction panel that routes its lifecycle through an optional tween helper: start_panel
 * plays the opening animation and has it call start when done, end_panel plays the closing one and
 * calls finish. Without a helper neither callback fires.
 */
using UnityEngine;

public class ui_panel_age_restric : ui_panel_base
{
	public ui_tw_base _ui_tw;

	// Use this for initialization
	void				Awake ()
	{
	}
	
	void 				Start ()
	{
	}

	void 				Update ()
	{
	}

	public override string	type()					{ return type_name(); }
	public static string	type_name()				{ return "ui_panel_age_restric"; }

	public override void	end_panel()
	{
		if( null != _ui_tw )
		{
			_ui_tw.set_callback_end( 0, this, "finish" );
			_ui_tw.end_ui();
		}
	}

	public override void	start_panel()
	{
		if( null != _ui_tw )
		{
			_ui_tw.set_callback_start( 0, this, "start" );
			_ui_tw.start_ui();
		}
	}

	public override void	start()
	{
		base.start ();
	}
	
	public override void	request_finish()
	{
		base.request_finish ();
	}
	
	public override void	finish()
	{
		base.finish();
	}
}
