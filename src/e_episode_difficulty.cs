/// <summary>
/// NONE is 0 and DIFFICULTY1 to DIFFICULTY5 are 1 to 5, unlike e_dungeon_difficulty, where they are
/// 4 to 8.
/// </summary>
public enum e_episode_difficulty
{
	NONE, 
	DIFFICULTY1, 
	DIFFICULTY2, 
	DIFFICULTY3, 
	DIFFICULTY4, 
	DIFFICULTY5, 
}
