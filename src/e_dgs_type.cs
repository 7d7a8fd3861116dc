/// <summary>
/// _parent and _char come after _max and _invalid, so they are 5 and 6 while _max stays 3.
/// </summary>
public enum e_dgs_type
{
	_normal,
	_select,
	_end,
	_max,
	_invalid,
	_parent,
	_char,
}
