/// <summary>
/// pvp_new_best_record is 0 and team_pvp_new_best_record is 1, with no max entry.
/// </summary>
public enum e_check_popup_type
{
	pvp_new_best_record,
	team_pvp_new_best_record,
}
