/// <summary>
/// Four grades valued 0 to 3, so max is 4 and _e_invalid 5.
/// </summary>
public enum e_obj_grade
{
	_e_normal,
	_e_magic,
	_e_rare,
	_e_unique,
	max, 
	_e_invalid
}
