/// <summary>
/// none is 0, the default value; pvp_reward is 1 and tpvp_reward 2.
/// </summary>
public enum e_notice_point_type
{
	none,
	pvp_reward,
	tpvp_reward,
}
