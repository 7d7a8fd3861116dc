/// <summary>
/// The game_log of kind e_game_log.e_wave.
/// </summary>
public class wave_log : game_log
{
	public wave_log() : base(e_game_log.e_wave)
	{
	}
}
