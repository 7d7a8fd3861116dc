/// <summary>
/// hide is 0, the default value; the two memory piece states are 1 and 2.
/// </summary>
public enum e_episode_group_button_state
{
	hide,
	enough_memorypiece,
	not_enough_memorypiece,
}
