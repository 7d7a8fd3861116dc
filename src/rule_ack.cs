/*
 * Holds an acknowledgment flag and a net id, which clear resets to -1.
 */
using UnityEngine;

[System.Serializable]
public class rule_ack
{
	public bool _ack;
	public int	_net_id	= -1;

	public void		clear()
	{
		_net_id	= -1;
		_ack	= false;
	}
	public bool		is_comp()	{ return _ack; }
}
