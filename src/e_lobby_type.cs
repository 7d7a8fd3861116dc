/// <summary>
/// char_base is set to 0; lobby_2d is 1 and lobby_3d 2.
/// </summary>
public enum e_lobby_type
{
	char_base = 0,
	lobby_2d,
	lobby_3d
}
