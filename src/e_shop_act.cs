/// <summary>
/// buy is 0 and sell 1, so e_max is 2 and e_invalid 3.
/// </summary>
public enum e_shop_act
{
	buy,
	sell,
	e_max,
	e_invalid
}
