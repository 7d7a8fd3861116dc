/// <summary>
/// Shared UI constants.
/// </summary>
public class consts
{
	//! state of a UI view (ui_panel_connect_server's connection view)
	public enum EnumUIState
	{
		actor_cut_destroy,
	}
}
