using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class panel_tests
{
	// A panel that notes each step of its lifecycle as ui_panel_base drives it.
	public class pl_probe : ui_panel_base
	{
		public List<string> _steps = new List<string>();

		public override string type() { return "pl_probe"; }
		public override void start_panel() { _steps.Add( "start_panel" ); base.start_panel(); }
		public override void start() { _steps.Add( "start" ); base.start(); }
		public override void end_panel() { _steps.Add( "end_panel" ); base.end_panel(); }
		public override void finish()
		{
			_steps.Add( "finish" );
			base.finish();
			_steps.Add( mgr_gui.singleton.is_exist_ui_pl( type() ) ? "still registered" : "removed" );
		}
	}

	static pl_probe open_probe()
	{
		EngineLoop.Reset();
		new GameObject( "mgr_gui" ).AddComponent<mgr_gui>();

		GameObject go = new GameObject( "panel" );
		pl_probe pl = go.AddComponent<pl_probe>();
		pl.m_tw_end_alpha = go.AddComponent<TweenAlpha>();
		pl.m_tw_start_scale = go.AddComponent<TweenScale>();
		pl.m_tw_end_alpha.enabled = false;
		pl.m_tw_start_scale.enabled = false;
		pl.m_tw_start_scale.duration = 0.2f;
		return pl;
	}

	static void frames( int n )
	{
		for( int i = 0; i < n; i++ )
			EngineLoop.Frame();
	}

	[Fact]
	public void panel_opens_after_its_tween_and_closes_through_finish_and_mgr_gui()
	{
		pl_probe pl = open_probe();
		GameObject go = pl.gameObject;

		pl.start_panel();
		Assert.Equal( new[] { "start_panel" }, pl._steps );
		Assert.True( pl.m_lock_button );

		frames( 30 );
		Assert.Equal( new[] { "start_panel", "start" }, pl._steps );
		Assert.Same( pl, mgr_gui.singleton.get_ui_pl( "pl_probe" ) );
		Assert.Equal( Vector3.one, go.transform.localScale );

		pl.request_finish();
		pl.request_finish();
		Assert.Equal( new[] { "start_panel", "start", "end_panel" }, pl._steps );

		frames( 30 );
		Assert.Equal( new[] { "start_panel", "start", "end_panel", "finish", "removed" }, pl._steps );
		Assert.True( null == go );
		Assert.Empty( EngineLoop.errors );
	}

	[Fact]
	public void panel_without_tweens_opens_and_closes_at_once()
	{
		pl_probe pl = open_probe();
		pl.m_tw_end_alpha = null;
		pl.m_tw_start_scale = null;

		pl.start_panel();
		pl.request_finish();
		Assert.Equal( new[] { "start_panel", "start", "end_panel", "finish", "removed" }, pl._steps );
	}
}
