using UnityEngine;

/// <summary>
/// Top-menu panel built from a ui_state_mgr prefab; see ui_panel_top_menu_base.
/// </summary>
public class ui_panel_top_menu_right__blank : ui_panel_top_menu_base
{
}
