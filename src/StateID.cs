/// <summary>
/// Every state an FSMSystem can hold: the character states (state_char), the AI states
/// (state_ai_*), the quest steps (st_quest_base) and the rule wait. NullStateID is 0 and means no
/// state.
/// </summary>
public enum StateID
{
	NullStateID = 0,

	//-- character
	idle,
	stand,
	run,
	action,
	critical,
	beaten,
	knockback,
	knockdown,
	stun,
	electricshock,
	petrify,
	silence,
	blind,
	freeze,
	sleep,
	dead,
	posture,
	appearance,

	//-- ai
	ai_waiting,
	ai_control_moving,
	ai_targeting,
	ai_tracking,
	ai_keep_dist,
	ai_use_skill,
	ai_dead,
	ai_posture,
	ai_respawn,
	ai_resurgent,
	ai_beaten,
	ai_stun,
	ai_knockdown,
	ai_freeze,
	ai_knockback,
	ai_blind,
	ai_silence,
	ai_petrify,
	ai_electricshock,
	ai_sleep,
	ai_lock_target,
	ai_wait_end_scene_skill_effect,
	ai_appearance,

	//-- quest
	qt_wait,
	qt_start,
	qt_process,
	qt_end,
	qt_complete,
	qt_fail,
	qt_reward,
	qt_update,
	qt_load_scene,
	qt_hidden_quest,
	qt_remove_quest,

	//-- rule
	rule_wait,
}
