/// <summary>
/// none is set to 0, the default value; our_troops is 1 and enemy 2.
/// </summary>
public enum e_container_team_type
{
	none = 0,
	our_troops,
	enemy,
}
