namespace ZENVOVIA
{
	/// <summary>
	/// One skill of a skill group.
	/// </summary>
	public class st_group_skill
	{
		public char_skill _skill;
	}
}
