/// <summary>
/// The first five members share e_armor_type's values; _e_weapon is 5, _e_accessary 6 and _e_max 7.
/// </summary>
public enum e_parts_type
{
	_e_head,
	_e_torso,
	_e_hands,
	_e_legs,
	_e_feet,
	_e_weapon,
	_e_accessary,
	_e_max,
	_e_invalid
}
