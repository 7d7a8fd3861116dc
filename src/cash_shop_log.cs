/// <summary>
/// The game_log of kind e_game_log.e_cash_shop.
/// </summary>
public class cash_shop_log : game_log
{
	public cash_shop_log() : base(e_game_log.e_cash_shop)
	{
	}
}
