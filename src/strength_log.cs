/// <summary>
/// The game_log of kind e_game_log.e_strength.
/// </summary>
public class strength_log : game_log
{
	public strength_log() : base(e_game_log.e_strength)
	{
	}
}
