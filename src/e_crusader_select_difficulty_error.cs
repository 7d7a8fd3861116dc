/// <summary>
/// none is set to 0, the default value; the two error codes are 1 and 2.
/// </summary>
public enum e_crusader_select_difficulty_error
{
	none = 0,
	exceed_available_matching_count,
	no_opponent,
}
