/// <summary>
/// Four groups valued 0 to 3, so _e_max is 4, followed by _e_invaild at 5.
/// </summary>
public enum e_char_group
{
	_e_monk,
	_e_thief,
	_e_warrior,
	_e_wizard,
	_e_max,
	_e_invaild
}
