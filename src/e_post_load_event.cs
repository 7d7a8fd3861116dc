/// <summary>
/// Four events valued 0 to 3, so _max is 4 and _invalid 5.
/// </summary>
public enum e_post_load_event
{
	_log_in,
	_log_out,
	_withdraw,
	_guest_logout,
	_max,
	_invalid
}
