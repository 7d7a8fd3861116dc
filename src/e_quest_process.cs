/// <summary>
/// _e_invalid is set to 0; _e_start to _e_reward are 1 to 4, so _e_max is 5.
/// </summary>
public enum e_quest_process
{
	_e_invalid = 0,
	_e_start,
	_e_process,
	_e_complete,
	_e_reward,
	_e_max
}
