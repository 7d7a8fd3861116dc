/// <summary>
/// none is 0, the default value; pvp, tpvp and personal_siege are 1 to 3.
/// </summary>
public enum e_game_content_type
{
	none,
	pvp,
	tpvp,
	personal_siege,
}
