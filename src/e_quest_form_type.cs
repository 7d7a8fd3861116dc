/// <summary>
/// Steps 1 and 2 hold seven entries each, so _active_scene_1 is 2 and _active_scene_2 is 9; step 3
/// has five entries, ending at 20.
/// </summary>
public enum e_quest_form_type
{
	_none = 0,

	_load_scene,

	_active_scene_1,
	_player_pos_1,
	_cam_pos_1,
	_enemy_pos_1,
	_start_move_1,
	_trigger_pos_1,
	_end_move_1,

	_active_scene_2,
	_player_pos_2,
	_cam_pos_2,
	_enemy_pos_2,
	_start_move_2,
	_trigger_pos_2,
	_end_move_2,

	_active_scene_3,
	_player_pos_3,
	_cam_pos_3,
	_enemy_pos_3,
	_start_move_3,

	_start_dgs,
	_end_dgs,

	_check_quest,

	/// <summary>
	/// The camera switch pairs start at 24, so _cam_switch_start_N is 22 + 2N and _cam_switch_end_N
	/// is 23 + 2N.
	/// </summary>
	_cam_switch_start_1,
	_cam_switch_end_1,

	_cam_switch_start_2,
	_cam_switch_end_2,

	_cam_switch_start_3,
	_cam_switch_end_3,
}
