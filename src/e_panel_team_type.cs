/// <summary>
/// none is 0; the values run on without gaps, so training_team_N equals 11 + N and timecrack_team_N
/// equals 16 + N, for example training_team_1 is 12.
/// </summary>
public enum e_panel_team_type
{
	none = 0,
	manage_team,
	normal_team,
	pvp_defense_team,
	pvp_offense_team,
	team_pvp_defense_team,
	team_pvp_offense_team,
	crusader_team,
	personal_siege_defense_team,
	change_persoanle_siege_defense_team,
	personal_siege_offense_team,
	outland_team,
	training_team_1,
	training_team_2,
	training_team_3,
	training_team_4,
	training_team_5,
	timecrack_team_1,
	timecrack_team_2,
}
