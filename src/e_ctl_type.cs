/// <summary>
/// _e_char is 0 and _e_npc 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_ctl_type
{
	_e_char,
	_e_npc,
	_e_max,
	_e_invalid
}
