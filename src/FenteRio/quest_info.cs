/*
 * Holds quest progress parsed from a JSON dictionary: epic and tutorial indices, open and
 * completed quest indices, a grade per completed quest and the open episode list ids. read() only
 * appends to the lists and never clears them, so calling it twice on one instance keeps the first
 * call's entries. get_complete_quest_end_type() pairs _completed_idx_list with
 * _quest_end_type_list by position.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using FenteRio;

namespace FenteRio {
public class quest_info
{
	public uint											_epic_idx					= 100000;
	public uint											_tutorial_idx				= 300001;
	public List<uint>									_open_idx_list				= new List<uint>();
	public List<uint>									_completed_idx_list			= new List<uint>();
	public List<e_quest_end_type>						_quest_end_type_list		= new List<e_quest_end_type>();
	public List<uint>									_open_episode_list_id_list	= new List<uint>();

				 				public quest_info						() { }
	public void					read							(Dictionary<string, object> _dic)
	{
		Debug.Log( "read quest_info" );
		// The fallback values 100000 and 300001 are the same as the field initialisers.
		_epic_idx		= json_dic_parse.parse_uint("epic_idx", _dic, 100000);
		_tutorial_idx	= json_dic_parse.parse_uint("tut_idx", _dic, 300001);

		var _open_list = json_dic_parse.parse_list("open_idxs", _dic);
		if(null != _open_list)
		{
			foreach(object _obj in _open_list)
			{
				_open_idx_list.Add(uint.Parse( _obj.ToString()));
			}
		}

		var _completed_list = json_dic_parse.parse_list("cmpl_idxs", _dic);
		if(null != _completed_list )
		{
			foreach(object _obj in _completed_list)
			{
				_completed_idx_list.Add(uint.Parse( _obj.ToString()));
			}
		}

		var _cmpl_grades = json_dic_parse.parse_list("cmpl_grades", _dic);
		if(null != _cmpl_grades && 0 < _cmpl_grades.Count )
		{
			foreach(object _obj in _cmpl_grades)
			{
				var grade = uint.Parse( _obj.ToString());
				// Grade 2 maps to mid and 3 maps to high. Any other value, including 0 and 1, maps
				// to low.
				switch(grade)
				{
					case 2: _quest_end_type_list.Add(e_quest_end_type.e_succeed_mid); break;
					case 3: _quest_end_type_list.Add(e_quest_end_type.e_succeed_high); break;
					default: _quest_end_type_list.Add(e_quest_end_type.e_succeed_low); break;
				}
			}
		}

		var _episode = json_dic_parse.parse_dic("episode", _dic);
		if(null != _episode && 0 < _episode.Count )
		{
			var _open_list_ids = json_dic_parse.parse_list("open_list_ids", _episode);
			if(null != _open_list_ids)
			{
				foreach(object _obj in _open_list_ids)
				{
					_open_episode_list_id_list.Add(uint.Parse( _obj.ToString()));
				}
			}
		}
	}

    /// <summary>
    /// Example: completed [10, 20, 30] with grades [mid, high] gives high for 20, low for 30 (no
    /// grade at that position) and e_none for 40.
    /// </summary>
    public e_quest_end_type get_complete_quest_end_type(uint _quest_idx)
    {
        int index = _completed_idx_list.IndexOf(_quest_idx);
        if (0 > index) return e_quest_end_type.e_none;

        if (_quest_end_type_list.Count <= index) return e_quest_end_type.e_succeed_low;

        return _quest_end_type_list[index];
    }

	// 열려있는 에피소드 인지.
    public bool							is_opend_episode_list_id	(uint _episode_list_info_id)
	{
		if(null == _open_episode_list_id_list)	return false;
		if(0 > _open_episode_list_id_list.IndexOf(_episode_list_info_id)) return false;
		return true;
	}
}
}
