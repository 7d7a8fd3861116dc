/// <summary>
/// Two sides: mine is 0 and opponent is 1.
/// </summary>
public enum e_personal_siege_team_point_type
{
	mine,
	opponent,
}
