/// <summary>
/// Seven item kinds valued 0 to 6, so _e_max is 7 and _e_invalid 8.
/// </summary>
public enum e_item_type
{
	_e_char,
	_e_weapon,
	_e_armor,
	_e_accessories,
	_e_set,
	_e_material,
	_e_cunsumable,
	_e_max,
	_e_invalid
}
