/// <summary>
/// The game_log of kind e_game_log.e_cheat.
/// </summary>
public class cheat_log : game_log
{
	public cheat_log() : base(e_game_log.e_cheat)
	{
	}
}
