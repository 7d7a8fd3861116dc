/// <summary>
/// Fourteen log categories, valued 0 to 13 from e_shop to e_ccu, and e_invalid follows at 14.
/// </summary>
public enum e_game_log
{
	e_shop,
	e_cash_item,
	e_item_consume,
	e_item_equip,
	e_strength,
	e_stamina,
	e_dungeon,
	e_skill,
	e_quest,
	e_level_up,
	e_wave,
	e_cash_shop,
	e_cheat,
	e_ccu,
	e_invalid
}
