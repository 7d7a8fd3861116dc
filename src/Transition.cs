/// <summary>
/// Names a move between two states that a state maps to its target (FSMState.add_transition).
/// NullTransition is 0 and is never a real transition.
/// </summary>
public enum Transition
{
	NullTransition = 0,
}
