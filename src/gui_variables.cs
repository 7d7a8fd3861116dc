using UnityEngine;

/// <summary>
/// Prefab of shared UI pieces that mgr_gui instantiates under _gui_variable_parent (the tooltip).
/// </summary>
public class gui_variables : MonoBehaviour
{
	public ui_panel_tooltip		_prefab_tooltip;

	//! a tooltip made from the prefab, under this object; null without the prefab
	public ui_panel_tooltip create_tooltip()
	{
		if( null == _prefab_tooltip )
			return null;

		ui_panel_tooltip _tooltip = (ui_panel_tooltip)Instantiate( _prefab_tooltip );
		util_common.set_parent( transform, _tooltip.transform );
		return _tooltip;
	}
}
