/// <summary>
/// Backed by int; ten kinds run from _e_gold at 0 to _e_roulette at 9, so _e_max is 10.
/// </summary>
public enum e_gmoney_type : int
{
	_e_gold = 0,
	_e_cash,
	_e_regen,
	_e_potion,
	_e_resale,
	_e_infinite,
	_e_stamina,
	_e_slot,
	_e_inven_op,
	_e_roulette,
	_e_max,
	_e_invalid
}
