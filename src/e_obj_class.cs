/// <summary>
/// _e_max is 3 and counts only the first three; _e_npc to _e_mycard follow at 4 to 8.
/// </summary>
public enum e_obj_class
{
	_e_knight,
	_e_magician,
	_e_assassin,
	_e_max,
	_e_npc,
	_e_system,
	_e_all,
	_e_none,
	_e_mycard
}
