/// <summary>
/// Backed by int; _e_cash is 0 and _e_gold is 1, the reverse of e_gmoney_type's order.
/// </summary>
public enum e_money_type : int
{
	_e_cash = 0,
	_e_gold,
	_e_invalid
}
