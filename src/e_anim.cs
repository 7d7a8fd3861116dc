/// <summary>
/// Animation states numbered from zero with implicit steps, so _e_max equals 33, the count of
/// states before it, and _e_invalid follows at 34.
/// </summary>
public enum e_anim
{
	_e_idle = 0,
	_e_stand,
	_e_run,
	_e_back,
	_e_left,
	_e_right,
	_e_beaten,
	_e_critical,
	_e_stun,
	_e_knockdown,
	_e_freeze,
	_e_knockback,
	_e_blind,
	_e_silence,
	_e_petrify,
	_e_electricshock,
	_e_dead,
	_e_casting,
	_e_attack,
	_e_ready,
	_e_loop,
	_e_loop_move,
	_e_action,
	_e_trap_ready,
	_e_trap_loop,
	_e_trap_loop_move,
	_e_trap_action,
	_e_block,
	_e_evasion,
	_e_regen,
	_e_posture,
	_e_respawn,
	_e_appearance,
	_e_max,
	_e_invalid
}
