/// <summary>
/// Four gift kinds valued 0 to 3, and _e_invalid is 4.
/// </summary>
public enum e_gift_type
{
	_e_item,
	_e_gold,
	_e_cash,
	_e_stamina,
	_e_invalid
}
