namespace FenteRio
{
	/// <summary>
	/// Drop type of a gacha play reply, named as the server sends it; the drops become contents of
	/// the same name (web.route "/on_gacha_play").
	/// </summary>
	public enum e_gacha_drop_type
	{
		AVATAR,
		ITEM,
	}
}
