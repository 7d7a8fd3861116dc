/// <summary>
/// _e_ignore is 0 and _e_battle 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_battle_result
{
	_e_ignore,
	_e_battle,
	_e_max,
	_e_invalid
}
