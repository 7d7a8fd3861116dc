/// <summary>
/// _e_none is 0; _e_one_hand to _e_dual_wield are 1 to 3, so _e_max is 4.
/// </summary>
public enum e_hand_type
{
	_e_none,
	_e_one_hand,
	_e_two_hand,
	_e_dual_wield,
	_e_max,
	_e_invalid
}
