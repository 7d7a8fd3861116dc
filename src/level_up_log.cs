/// <summary>
/// The game_log of kind e_game_log.e_level_up.
/// </summary>
public class level_up_log : game_log
{
	public level_up_log() : base(e_game_log.e_level_up)
	{
	}
}
