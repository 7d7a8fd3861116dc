/// <summary>
/// _e_ignore is 0 and _e_buy 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_buy_weapon_type
{
	_e_ignore,
	_e_buy,
	_e_max,
	_e_invalid
}
