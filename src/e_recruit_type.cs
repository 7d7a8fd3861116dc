/// <summary>
/// _e_ignore is 0 and _e_recruit 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_recruit_type
{
	_e_ignore,
	_e_recruit,
	_e_max,
	_e_invalid
}
