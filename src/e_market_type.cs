/// <summary>
/// Values start at 1, so default(e_market_type), which is 0, matches no member.
/// </summary>
public enum e_market_type
{
	GOOGLE = 1,
	APPLE = 2,
	ONESTORE = 3,
	NSTORE = 4
}
