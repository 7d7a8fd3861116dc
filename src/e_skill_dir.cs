/// <summary>
/// Four choices valued 0 to 3, with the two position choices before the two direction choices.
/// </summary>
public enum e_skill_dir
{
	_e_skill_pos,
	_e_player_pos,
	_e_skill_dir,
	_e_player_dir
}
