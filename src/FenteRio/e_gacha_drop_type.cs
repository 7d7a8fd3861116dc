namespace FenteRio
{
	/// <summary>
	/// Drop type of a gacha play reply.
	/// </summary>
	public enum e_gacha_drop_type
	{
	}
}
