/// <summary>
/// The game_log of kind e_game_log.e_item_equip.
/// </summary>
public class item_equip_log : game_log
{
	public item_equip_log() : base(e_game_log.e_item_equip)
	{
	}
}
