/// <summary>
/// The game_log of kind e_game_log.e_skill.
/// </summary>
public class skill_log : game_log
{
	public skill_log() : base(e_game_log.e_skill)
	{
	}
}
