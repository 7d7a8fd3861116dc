/// <summary>
/// Seven move events valued 0 to 6, so _e_max is 7 and _e_invalid 8.
/// </summary>
public enum e_event_move
{
	_e_arrive,
	_e_crossroads,
	_e_start,
	_e_goal,
	_e_item,
	_e_enemy,
	_e_battle,
	_e_max,
	_e_invalid
}
