using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the states of one owner and the current one. change_state switches at once (exit of the
/// current state, then enter of the new one, even when it is the same state); set_next_state queues
/// a switch that updete_next_state applies at the end of the frame if the current state accepts it.
/// No state is current until the first change_state.
/// </summary>
public class FSMSystem
{
	private List<FSMState>	_lst_state		= new List<FSMState>();
	private FSMState		_current_state	= null;
	private StateID			_next_state_id	= StateID.NullStateID;

	/// <summary>
	/// The state that was current before the last change; NullStateID before the second change.
	/// </summary>
	public StateID			pre_state_id	= StateID.NullStateID;

	public FSMState CurrentState { get { return _current_state; } }

	public StateID CurrentStateID
	{
		get
		{
			if (null == _current_state)
			{
				return StateID.NullStateID;
			}
			return _current_state.stateID;
		}
	}

	/// <summary>
	/// One state per StateID; a second state with the same ID is refused.
	/// </summary>
	public void add_state(FSMState p_state)
	{
		if (null == p_state)
		{
			Debug.LogError("FSM ERROR: null state is not allowed");
			return;
		}

		if (null != find_state(p_state.stateID))
		{
			Debug.LogError(string.Format("FSM ERROR: state {0} was already added", p_state.stateID));
			return;
		}

		_lst_state.Add(p_state);
	}

	private FSMState find_state(StateID p_id)
	{
		for (int i = 0; i < _lst_state.Count; ++i)
		{
			if (_lst_state[i].stateID == p_id)
			{
				return _lst_state[i];
			}
		}
		return null;
	}

	public void change_state(StateID p_id)
	{
		change_state(p_id, null);
	}

	/// <summary>
	/// An ID that was never added is refused: the current state stays and neither exit nor enter
	/// runs. p_callback runs after the new state's enter.
	/// </summary>
	public void change_state(StateID p_id, query_empty p_callback)
	{
		FSMState next = find_state(p_id);
		if (null == next)
		{
			Debug.LogError(string.Format("FSM ERROR: state {0} is not in the list, current {1}", p_id, CurrentStateID));
			return;
		}

		if (null != _current_state)
		{
			pre_state_id = _current_state.stateID;
			_current_state.exit();
		}

		_current_state = next;
		_current_state.enter();

		if (null != p_callback)
		{
			p_callback();
		}
	}

	/// <summary>
	/// No state maps a transition to a target state (Transition names none but NullTransition):
	/// every transition is refused and the state stays.
	/// </summary>
	public void perform_transition(Transition p_trans)
	{
		Debug.LogError(string.Format("FSM ERROR: state {0} has no target state for transition {1}", CurrentStateID, p_trans));
	}

	public void set_next_state(StateID p_id)
	{
		_next_state_id = p_id;
	}

	/// <summary>
	/// Applies the queued next state once; a current state whose accept_next_state answers false
	/// refuses it and the queue is cleared.
	/// </summary>
	public void updete_next_state()
	{
		if (StateID.NullStateID == _next_state_id)
		{
			return;
		}

		StateID id = _next_state_id;
		_next_state_id = StateID.NullStateID;

		if (null != _current_state && false == _current_state.accept_next_state(id))
		{
			return;
		}

		change_state(id);
	}
}
