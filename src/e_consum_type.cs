/// <summary>
/// Four consumable kinds valued 0 to 3, so _e_max is 4 and _e_invalid 5.
/// </summary>
public enum e_consum_type
{
	_e_hp,
	_e_mana,
	_e_buff,
	_e_skill,
	_e_max,
	_e_invalid
}
