/*
 * Holds one room's listing fields. The ids and codes start at -1 and the mode starts at e_invalid
 * until they are filled in.
 */
using System;

public class room_info
{
	public int _word_code = -1;
	public int _zone_id = -1;
	public int _zone_code = -1;
	
	public int _host_char_id = -1;
	
	public String _title;
	public String _password;
	public bool _b_password_locked;
	public String _host_account_name;
	
	public e_zone_mode _mode = e_zone_mode.e_invalid;
	
	public int _max_pc_count;
	public int _cur_pc_count;
	
	public bool _b_host;
	
	public int _host_level;
	
	public room_info()
	{
	}
}
