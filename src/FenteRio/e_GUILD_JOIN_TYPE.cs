namespace FenteRio
{
	/// <summary>
	/// Guild join type; the server sends it as a number.
	/// </summary>
	public enum e_GUILD_JOIN_TYPE
	{
	}
}
