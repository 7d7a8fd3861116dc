namespace FenteRio
{
	/// <summary>
	/// Content of a mode party, sent by name.
	/// </summary>
	public enum e_mode_party_type
	{
		pvp,
		tpvp,
	}
}
