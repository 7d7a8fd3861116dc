/// <summary>
/// Names a move between two states (obj_state.set_transition). NullTransition is 0 and is never a
/// real transition; no other is named, so FSMSystem.perform_transition refuses every one.
/// </summary>
public enum Transition
{
	NullTransition = 0,
}
