/// <summary>
/// _e_gs comes after _e_max, so it is 4 while _e_max stays 3.
/// </summary>
public enum e_server_type
{
	_e_normal,
	_e_web,
	_e_combine,
	_e_max,
	_e_gs,
}
