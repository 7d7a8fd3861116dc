using UnityEngine;

/// <summary>
/// Production panel whose moving pieces (ui_tw_base) drop their effects on _root_drop_1.
/// </summary>
public class ui_panel_pd_mov : ui_panel_base
{
	public GameObject	_root_drop_1;
}
