/// <summary>
/// The game_log of kind e_game_log.e_shop.
/// </summary>
public class shop_log : game_log
{
	public shop_log() : base(e_game_log.e_shop)
	{
	}
}
