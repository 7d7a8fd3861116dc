namespace FenteRio
{
	/// <summary>
	/// Kind of a reward or created content; the server names it in upper case, e.g. "CONSUME" (util.trans_content_type_str_to_enum).
	/// </summary>
	public enum e_content_type
	{
		e_invalid,
		e_item,
		e_avatar,
		e_coin,
		e_cash,
		e_consume_item,
		e_exp,
		e_pass_ticket,
		e_stamina,
		e_gacha,
	}
}
