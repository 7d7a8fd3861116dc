using System.Collections.Generic;

/// <summary>
/// What the player chose before entering a stage (collection, avatar info, siege, pvp ...), kept
/// on mgr_blackboard for the game and its HUD while the stage runs.
/// </summary>
public class ui_panel_info
{
	public enum e_type
	{
		_none,
		_collection,
		_avatar_information,
		_siege,
		_tpvp,
		_pvp,
		_personal_siege,
		_crusader,
		_hidden,
		_evt_hidden,
	}

	public e_type				_e_type;
	public int					_value;
	public int					_value_1;
	public int					_value_2;		//!< hidden dungeon: damage dealt so far
	public bool					_b_value;		//!< hidden dungeon: opened, played with the server
	public string				_str_val;
	public string				_str_val_1;

	public bool					_update_skill	= false;	//!< skills added since the HUD last read them
	public List<char_skill>		_lst_skill		= new List<char_skill>();

	public void clear()
	{
		_e_type = e_type._none;
		_value = 0;
		_value_1 = 0;
		_value_2 = 0;
		_b_value = false;
		_str_val = string.Empty;
		_str_val_1 = string.Empty;
		_update_skill = false;
		_lst_skill.Clear();
	}

	public void debug_text()
	{
		UnityEngine.Debug.Log( string.Format( "ui_panel_info : {0} {1} {2} {3} {4} {5} {6} skills {7}", _e_type, _value, _value_1, _value_2, _b_value, _str_val, _str_val_1, _lst_skill.Count ) );
	}
}
