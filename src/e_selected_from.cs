/// <summary>
/// none is 0, the default value; the seven sources run from 1 to 7.
/// </summary>
public enum e_selected_from
{
	none,
	ui_avatar_info,
	equip_item,
	avatar_growup,
	avatar_insert_energy,
	weapon_enchant,
	inventory,
	sell_item,
}
