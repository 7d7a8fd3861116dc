/// <summary>
/// _e_enable is 0 and _e_match_team 1, so _e_count equals 2.
/// </summary>
public enum e_error_room
{
	_e_enable,
	_e_match_team,
	_e_count
}
