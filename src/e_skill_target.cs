/// <summary>
/// _e_none is 0. _e_max is 4, and _e_invalid is 5.
/// </summary>
public enum e_skill_target
{
	_e_none, // not exist
	_e_self,
	_e_enemy,
	_e_party,
	_e_max,
	_e_invalid
}
