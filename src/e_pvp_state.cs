/// <summary>
/// State of a PvP mode in the multi-play menu.
/// </summary>
public enum e_pvp_state
{
	_e_ui_prepare,
}
