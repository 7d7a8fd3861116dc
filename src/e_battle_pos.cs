/// <summary>
/// Two positions, _e_atk at 0 and _e_def at 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_battle_pos
{
	_e_atk,
	_e_def,
	_e_max,
	_e_invalid
}
