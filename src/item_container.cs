/*
 * Links a character, its container object and a slot, which starts at -1.
 */
using System;

[Serializable]
public class item_container
{
	public storage_char _char;
	public obj_container _con;
	public int _slot;

	public item_container()
	{
		_slot = -1;
	}
	
	public data_char get_data()
	{
		return null;
	}
}
