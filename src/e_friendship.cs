/// <summary>
/// _e_invalid is 0 here, so _e_friend is 1, _e_enemy 2 and _e_max 3.
/// </summary>
public enum e_friendship
{
	_e_invalid,
	_e_friend,
	_e_enemy,
	_e_max
}
