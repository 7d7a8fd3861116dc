/*
 * Base for top menu parts, with empty virtual setup hooks that subclasses override.
 */
using UnityEngine;

public class ui_top_menu_base : MonoBehaviour
{
	public virtual void initialize(ui_panel_top_menu_base p_parent_top_menu_panel, MonoBehaviour p_event_target = null, string p_callback_name = null)
	{
	}

	public virtual void initialize_after_first_update()
	{
	}
}
