/// <summary>
/// Values 0 to 10 are noted inline, so _e_max follows at 11 and _e_invalid at 12.
/// </summary>
public enum e_qt_act_tutorial
{
	_e_tut_act_selectchar, // 0
	_e_tut_act_selectdragtchar, // 1
	_e_tut_act_selectclicktchar, // 2
	_e_tut_act_dead_npc, // 3
	_e_tut_act_pause_battle, // 4
	_e_tut_act_clickskill, // 5
	_e_tut_act_start, // 6
	_e_tut_act_end, // 7
	_e_tut_act_notdead_friend, // 8
	_e_tut_act_use_skill, // 9
	_e_tut_act_shake_camera, // 10
	_e_max,
	_e_invalid
};
