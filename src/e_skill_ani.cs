/// <summary>
/// Four phases valued 0 to 3, so _e_max is 4; _e_ready here is 0, unlike in e_anim, where it is 19.
/// </summary>
public enum e_skill_ani
{
	_e_ready,
	_e_action,
	_e_loop,
	_e_end,
	_e_max
}
