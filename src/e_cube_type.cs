/// <summary>
/// _e_invalid is 0 here, which is the default value, so the real kinds run from _e_palace at 1 to
/// _e_boss at 15 and _e_max is 16.
/// </summary>
public enum e_cube_type
{
	_e_invalid,
	_e_palace,
	_e_prison,
	_e_portal,
	_e_item,
	_e_gateway,
	_e_monastery,
	_e_thieves_guild,
	_e_budokan_guild,
	_e_magic_guild,
	_e_scripture,
	_e_black_market,
	_e_smithy,
	_e_magic_fountain,
	_e_battle_field,
	_e_boss,
	_e_max
}
