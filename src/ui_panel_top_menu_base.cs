using UnityEngine;

/// <summary>
/// Base for top-menu panels; child widgets anchor to _container.
/// </summary>
public class ui_panel_top_menu_base : ui_panel_base
{
	public UIPanel _panel;
	public UIWidget _container;

	/// <summary>
	/// Top-menu panels get their depth from the caller instead of the popup depth.
	/// </summary>
	public void initialize( int p_depth )
	{
		_panel.depth = p_depth;
	}

	//! opens a top-menu panel made from a prefab (mgr_gui.create_top_panel_at)
	public void ui_begin()
	{
		start_panel();
	}
}
