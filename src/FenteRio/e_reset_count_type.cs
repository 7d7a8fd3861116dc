namespace FenteRio
{
	/// <summary>
	/// Content whose count is reset, sent by name.
	/// </summary>
	public enum e_reset_count_type
	{
		PVP,
		TPVP,
	}
}
