/// <summary>
/// What a unit is doing, as far as obj_check_alpha needs to know: fighting, chasing a target,
/// standing by, or moving on command (obj_container.is_object_state maps its AI state onto these).
/// </summary>
public enum OBJ_STATE
{
	BATTLE,
	TRACE,
	STAND_BY,
	MOVE,
}
