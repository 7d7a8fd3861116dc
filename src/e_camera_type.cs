/// <summary>
/// Three camera modes: _follow is 0, _force 1 and _switch 2.
/// </summary>
public enum e_camera_type
{
	_follow,
	_force,
	_switch
}
