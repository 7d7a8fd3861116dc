/// <summary>
/// The game_log of kind e_game_log.e_item_consume.
/// </summary>
public class item_consume_log : game_log
{
	public item_consume_log() : base(e_game_log.e_item_consume)
	{
	}
}
