/// <summary>
/// Two enums: option groups numbered from _e_invalid at 0, and the individual item options.
/// </summary>
public enum e_item_op_group
{
	_e_invalid,
	_e_dmg_armor,
	_e_attribute,
	_e_resist,
	_e_status,
	_e_life,
	_e_mana,
	_e_critical,
}


/// <summary>
/// Blank lines split the options into blocks; _e_damage is 0, so max is 17, _e_all 18 and invalid
/// 19.
/// </summary>
public enum e_item_option
{
	_e_damage,
	_e_armor,

	_e_fire,
	_e_cold,
	_e_lightning,
	_e_poison,

	_e_resist_fire,
	_e_resist_cold,
	_e_resist_lightning,
	_e_resist_poison,

	_e_strength,
	_e_dexterity,
	_e_intelligence,
	_e_vitality,

	_e_life,
	_e_mana,
	_e_critical,
	
	max,
	_e_all,
	invalid
}
