/// <summary>
/// no_error is 0, the default value; the server response timeout case is 1.
/// </summary>
public enum e_error_type
{
	no_error,
	fail_to_get_server_response_in_max_waiting_time
}
