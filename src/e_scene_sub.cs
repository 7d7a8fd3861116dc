/// <summary>
/// _e_pvp is 0, _e_collaboration 1 and _e_infinite 2, so _e_max is 3.
/// </summary>
public enum e_scene_sub
{
	_e_pvp,
	_e_collaboration,
	_e_infinite,
	_e_max,
	_e_invalid
}
