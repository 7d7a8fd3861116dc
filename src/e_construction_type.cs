/// <summary>
/// _e_ignore is 0; _e_create to _e_change are 1 to 3, so _e_max is 4.
/// </summary>
public enum e_construction_type
{
	_e_ignore,
	_e_create,
	_e_upgrade,
	_e_change,
	_e_max,
	_e_invalid
}
