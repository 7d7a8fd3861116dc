/// <summary>
/// Two bottom-list modes: normal is 0, the default value, and same_avatar is 1.
/// </summary>
public enum e_avatar_bottom_list_type
{
	normal,
	same_avatar
}
