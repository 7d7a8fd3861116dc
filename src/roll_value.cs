/*
 * Holds a type that is -1 when unset and a list of ints. clear returns both to that state.
 */
using System.Collections.Generic;
using qualalio;

public class roll_value
{
	public roll_value()
	{
	}

	public void clear()
	{
		this._type = -1;
		this._lst_value.Clear();
	}

	public int _type = -1;

	public List<int> _lst_value = new List<int>();
}
