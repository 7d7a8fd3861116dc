namespace FenteRio
{
	/// <summary>
	/// Why a hidden dungeon entry was refused ("NotExist", "End", "Expire", others).
	/// </summary>
	public enum e_consume_gamecoin_error
	{
		e_none,
		e_hd_not_exists,
		e_hd_end,
		e_hd_expire,
		e_unknown,
	}
}
