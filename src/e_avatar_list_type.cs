/// <summary>
/// Two list layouts: normal is 0, the default value, and detail is 1.
/// </summary>
public enum e_avatar_list_type
{
	normal,
	detail
}
