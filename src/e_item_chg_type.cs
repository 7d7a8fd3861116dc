/// <summary>
/// _e_none is 0, _e_replace 1 and _e_attach 2, so _e_max is 3.
/// </summary>
public enum e_item_chg_type
{
	_e_none,
	_e_replace,
	_e_attach,
	_e_max,
	_e_invalid
}
