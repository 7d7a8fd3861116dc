using UnityEngine;

/// <summary>
/// One attack slot. In a target's obj_attack_lock it is the position _tm (index _idx) around the
/// target _owner, held by the attacker _con; in mgr_blackboard's table it is the attacker's record,
/// with _con the target whose slot it holds.
/// </summary>
public class atk_lock
{
	public int				_idx	= -1;
	public Transform		_tm		= null;
	public obj_container	_owner	= null;
	public obj_container	_con	= null;

	/// <summary>
	/// Frees the slot; its place (_idx, _tm) and _owner stay.
	/// </summary>
	public void reset()
	{
		_con = null;
	}
}
