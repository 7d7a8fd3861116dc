/// <summary>
/// _e_ok is 0 and _e_cancel 1, so _e_max is 2 and _e_invalid 3.
/// </summary>
public enum e_msg_event
{
	_e_ok,
	_e_cancel,
	_e_max,
	_e_invalid
}
