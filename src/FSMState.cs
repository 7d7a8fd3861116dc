/// <summary>
/// Base of every state held by an FSMSystem. A state is bound to one owner through set_owner: a
/// character or AI state to the avatar's container (_o_con), a quest step to its quest (_o_quest).
/// The system calls enter when the state becomes current, execute once per frame while it is, and
/// exit when another state (or the same one again) replaces it.
/// </summary>
public abstract class FSMState
{
	public StateID			stateID		= StateID.NullStateID;
	public obj_container	_o_con		= null;
	public obj_quest		_o_quest	= null;

	/// <summary>
	/// Reads the avatar's container, so the avatar's _con_owner must be set before the states are
	/// built (obj_container does so before make_fsm).
	/// </summary>
	public void set_owner(obj_avatar p_avatar)
	{
		_o_con = (null == p_avatar) ? null : p_avatar._con_owner;
	}

	public void set_owner(obj_quest p_quest)
	{
		_o_quest = p_quest;
	}

	public bool is_check_valid()
	{
		return null != _o_con;
	}

	/// <summary>
	/// Asked by FSMSystem.updete_next_state before a queued next state replaces this one; a state
	/// that answers false refuses it. Direct change_state calls do not ask.
	/// </summary>
	public virtual bool accept_next_state(StateID p_id)
	{
		return true;
	}

	public abstract void enter();
	public abstract void exit();
	public abstract void execute();
}
