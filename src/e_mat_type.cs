/// <summary>
/// Seven material kinds valued 0 to 6, so _e_max is 7 and _e_invalid 8.
/// </summary>
public enum e_mat_type
{
	_e_life,
	_e_mana,
	_e_critical,
	_e_strength,
	_e_int,
	_e_dex,
	_e_vital,
	_e_max,
	_e_invalid
}
