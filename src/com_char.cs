/*
 * Holds one character's network id string and four integer stats as plain public fields.
 */
using qualalio;

public class com_char
{
	public com_char()
	{
	}

	public string _net_id;

	public int _attack;

	public int _defence;

	public int _intelligence;

	public int _dice_move;
}
