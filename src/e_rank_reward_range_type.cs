/// <summary>
/// e_rank is 0 and e_percent 1; e_invalid is 2, not a negative value.
/// </summary>
public enum e_rank_reward_range_type
{
	e_rank,
	e_percent,
	e_invalid,
}
