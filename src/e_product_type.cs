/// <summary>
/// Uses the same eight names as e_cube_type's _e_monastery to _e_magic_fountain run, but valued 0
/// to 7 instead of 6 to 13.
/// </summary>
public enum e_product_type
{
	_e_monastery,
	_e_thieves_guild,
	_e_budokan_guild,
	_e_magic_guild,
	_e_scripture,
	_e_black_market,
	_e_smithy,	
	_e_magic_fountain,
	_e_max,
	_e_invalid
}
