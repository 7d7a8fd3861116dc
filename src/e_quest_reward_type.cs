/// <summary>
/// e_invalid is -1, so e_gold is 0, e_cash 1 and e_exp 2.
/// </summary>
public enum e_quest_reward_type
{
	e_invalid = -1,
	e_gold,
	e_cash,
	e_exp,
}
