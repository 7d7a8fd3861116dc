/// <summary>
/// Five armor slots valued 0 to 4, so _e_max is 5 and _e_invalid 6.
/// </summary>
public enum e_armor_type
{
	_e_head,
	_e_torso,
	_e_hands,
	_e_legs,
	_e_feet,
	_e_max,
	_e_invalid
}
