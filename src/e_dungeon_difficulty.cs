/// <summary>
/// NONE is 0; EASY to HARD are 1 to 3, and DIFFICULTY1 to DIFFICULTY5 are 4 to 8.
/// </summary>
public enum e_dungeon_difficulty
{
	NONE, 
	EASY, 
	NORMAL, 
	HARD, 
	DIFFICULTY1, 
	DIFFICULTY2, 
	DIFFICULTY3, 
	DIFFICULTY4, 
	DIFFICULTY5, 
}
