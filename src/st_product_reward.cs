/// <summary>
/// What a producing container has made so far: cash, coin, life points, experience.
/// </summary>
public class st_product_reward
{
	public ulong _cash;
	public ulong _coin;
	public ulong _lp;
	public ulong _xp;
	public ulong _exp;
}
