/// <summary>
/// The game_log of kind e_game_log.e_quest.
/// </summary>
public class quest_log : game_log
{
	public quest_log() : base(e_game_log.e_quest)
	{
	}
}
