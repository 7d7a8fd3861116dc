/*
 * Pairs an int value with a net id that starts at -1. clear returns both to 0 and -1.
 */
using qualalio;

public class sel_turn_value
{
	public sel_turn_value()
	{
	}

	public void clear()
	{
		this._value = 0;
		this._net_id = -1;
	}

	public int _value;

	public int _net_id = -1;
}
