using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One line of a dialog script (a node under a dgs_checker in the dgs prefab): who speaks to whom
/// and where their portraits stand, the text (_conversation, or one of _lst_rnd_script), an image
/// and a voice. _type tells what follows: the first of _lst_condi, or the end of the script.
/// </summary>
public class dgs_condi : MonoBehaviour
{
	public e_dgs_type			_type					= e_dgs_type._normal;
	public List<dgs_condi>		_lst_condi				= new List<dgs_condi>();

	//-- text
	public int					_conversation			= 0;		// data_dgs_string index
	public bool					_b_rnd_script			= false;
	public List<int>			_lst_rnd_script			= new List<int>();
	public string				_path_sound				= string.Empty;

	//-- speaker / hearer
	public int					_speaker				= -1;		// avatar id, -1 none
	public e_dgs_inter			_inter_speaker			= e_dgs_inter._normal;
	public bool					_b_slot_speaker			= false;	// id is a team slot
	public e_friendship			_e_friendship_speaker	= e_friendship._e_friend;
	public int					_hearer					= -1;
	public e_dgs_inter			_inter_hearer			= e_dgs_inter._normal;
	public bool					_b_slot_hearer			= false;
	public e_friendship			_e_friendship_hearer	= e_friendship._e_friend;
	public int					_ui_res					= 0;		// portrait ui
	public bool					_rot_ava				= false;

	//-- image
	public bool					_b_image				= false;
	public bool					_b_image_portrait		= false;
	public string				_image_name				= string.Empty;
	public int					_ui_res_image			= 0;
	public int					_ui_res_image_atl		= 0;
	public string				_ui_str_image_atl		= string.Empty;

	[HideInInspector]
	public dgs_checker			_checker				= null;		// set by the checker above

	/// <summary>
	/// The line has been read: hands it to whoever follows the script (the checker's _query, or
	/// _query_qt with the quest condition).
	/// </summary>
	public void excute_callback()
	{
		if (null == _checker)
		{
			return;
		}
		if (null != _checker._query)
		{
			_checker._query(this);
		}
		if (null != _checker._query_qt)
		{
			_checker._query_qt(this, _checker._qt_condi);
		}
	}

	/// <summary>
	/// The text in the current language, with {0}, {1} ... replaced by the line's replacement
	/// strings.
	/// </summary>
	public string get_complete_text(data_dgs_string p_text)
	{
		string str = p_text.get_text();
		for (int i = 0; i < p_text._lst_replace.Count; ++i)
		{
			str = str.Replace("{" + i + "}", p_text._lst_replace[i]);
		}
		return str;
	}
}
