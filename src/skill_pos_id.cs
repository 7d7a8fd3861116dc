/*
 * Pairs an int id with a start position that defaults to AVA_BOT.
 */
using ZENVOVIA;

public class skill_pos_id
{
	public skill_pos_id()
	{
	}

	public int _id;

	public e_skill_start _pos = e_skill_start.AVA_BOT;
}
