/// <summary>
/// _e_gui is 0 and _e_map 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_scene_type
{
	_e_gui,
	_e_map,
	_e_max,
	_e_invalid
}
