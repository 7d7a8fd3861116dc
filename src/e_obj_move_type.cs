/// <summary>
/// _e_move is 0; the three fixed variants are 1 to 3.
/// </summary>
public enum e_obj_move_type
{
	_e_move,
	_e_fixed,
	_e_fixed_rot, 
	_e_fixed_pos
}
