/// <summary>
/// The game_log of kind e_game_log.e_stamina.
/// </summary>
public class stamina_log : game_log
{
	public stamina_log() : base(e_game_log.e_stamina)
	{
	}
}
