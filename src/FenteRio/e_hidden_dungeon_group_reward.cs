namespace FenteRio
{
	/// <summary>
	/// Group rewards of a hidden dungeon, in the order of the reply's winner lists; count is their number.
	/// </summary>
	public enum e_hidden_dungeon_group_reward
	{
		e_finder,
		e_ender,
		e_maxscore,
		count,
	}
}
