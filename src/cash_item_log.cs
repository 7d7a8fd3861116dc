/// <summary>
/// The game_log of kind e_game_log.e_cash_item.
/// </summary>
public class cash_item_log : game_log
{
	public cash_item_log() : base(e_game_log.e_cash_item)
	{
	}
}
