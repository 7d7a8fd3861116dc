namespace FenteRio
{
	/// <summary>
	/// Result of a pvp battle as the server numbers it (win 0, lose 1, tie 2); NONE sends none.
	/// </summary>
	public enum e_pvp_result
	{
		e_win,
		e_lose,
		e_tie,
		NONE,
	}
}
