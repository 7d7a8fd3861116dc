namespace FenteRio
{
	/// <summary>
	/// Content whose cooltime is cleared, sent by name.
	/// </summary>
	public enum e_clear_cooltime_type
	{
		PVP,
		TPVP,
	}
}
