/// <summary>
/// The game_log of kind e_game_log.e_dungeon.
/// </summary>
public class dungeon_log : game_log
{
	public dungeon_log() : base(e_game_log.e_dungeon)
	{
	}
}
