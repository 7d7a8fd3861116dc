using UnityEngine;

/// <summary>
/// NPC panel tied to another gui object by name; mgr_gui.set_exact finds that object for it.
/// </summary>
public class ui_panel_other_npc_2 : ui_panel_base
{
	public string		_panel_name	= string.Empty;
	public GameObject	_info_gui	= null;
}
