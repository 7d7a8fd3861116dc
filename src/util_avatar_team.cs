/*
 * Reads saved team compositions. Each team type maps to a PlayerPrefs key prefix, each slot key
 * holds an avatar db id, and the ids are matched against the avatar containers of the player's own
 * control. Training, time-crack and PvP offense teams fall back to the normal team when they
 * resolve to no avatars. The parameterless overload instead returns the containers currently held
 * in the self control's team dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class util_avatar_team
{
	public static string get_team_prefix(e_panel_team_type p_team_type)
	{
		// normal_team and any team type not named in the switch keep this normal-team prefix; the
		// three personal siege types get an empty prefix.
		string _z_prefix = Constant.Logic._prefkey__normal_team_prefix;
		switch (p_team_type)
		{
			case e_panel_team_type.normal_team:
				break;
			case e_panel_team_type.pvp_offense_team:
				_z_prefix = Constant.Logic._prefkey__pvp_offense_team_prefix;
				break;
		    case e_panel_team_type.pvp_defense_team:
				_z_prefix = Constant.Logic._prefkey__pvp_team_prefix;
				break;			
			case e_panel_team_type.team_pvp_defense_team:
				_z_prefix = Constant.Logic._prefkey__team_pvp_defense_team_prefix;
				break;

			case e_panel_team_type.team_pvp_offense_team:
				_z_prefix = Constant.Logic._prefkey__team_pvp_offense_team_prefix;
				break;

			case e_panel_team_type.crusader_team:
				_z_prefix = Constant.Logic._prefkey__crusader_offense_team_prefix;
				break;

			case e_panel_team_type.personal_siege_defense_team:
			case e_panel_team_type.change_persoanle_siege_defense_team:
			case e_panel_team_type.personal_siege_offense_team:
				_z_prefix = string.Empty;
				break;
			case e_panel_team_type.training_team_1:
				_z_prefix = Constant.Logic._prefkey__training_1_team_prefix;
				break;

			case e_panel_team_type.training_team_2:
				_z_prefix = Constant.Logic._prefkey__training_2_team_prefix;
				break;

			case e_panel_team_type.training_team_3:
				_z_prefix = Constant.Logic._prefkey__training_3_team_prefix;
				break;

			case e_panel_team_type.training_team_4:
				_z_prefix = Constant.Logic._prefkey__training_4_team_prefix;
				break;

			case e_panel_team_type.training_team_5:
				_z_prefix = Constant.Logic._prefkey__training_5_team_prefix;
				break;

			case e_panel_team_type.timecrack_team_1:
				_z_prefix = Constant.Logic._prefkey__timecrack_1_team_prefix;
				break;

			case e_panel_team_type.timecrack_team_2:
				_z_prefix = Constant.Logic._prefkey__timecrack_2_team_prefix;
				break;
		}

		return _z_prefix;
	}

	/// <summary>
	/// Walks slots 0 up to _max_number_of_team_members - 1, reading the key made of the prefix
	/// followed by the slot index. A stored "0" marks an empty slot, and ids with no matching
	/// inventory container are dropped too. The list is therefore ordered by slot with gaps
	/// removed: slots holding "0", A, B give A, B.
	/// </summary>
	private static List<obj_container> get_team_avatar_list__inner(e_panel_team_type p_team_type)
	{
		obj_control _z_self_control = mgr_obj.singleton.get_self_control();

		List<obj_container> _z_inven_avatar_list = _z_self_control.get_avatar_container_list_from_inven();

		string _z_prefix_team_key = get_team_prefix(p_team_type);
		List<obj_container> _z_return_list = new List<obj_container>();

		for (int _z_index = 0; _z_index < Constant.Logic._max_number_of_team_members; ++_z_index)
		{
			string _z_prefix_team_key__team_char_db_id__pair = string.Format("{0}{1}", _z_prefix_team_key, _z_index);
			// PlayerPrefs.GetString returns an empty string for a missing key, which is not "0"
			// and so still reaches the Find.
			string _z_player_db_id = PlayerPrefs.GetString(_z_prefix_team_key__team_char_db_id__pair);

			if (_z_player_db_id == "0")
				continue;

			obj_container _z_obj_container = _z_inven_avatar_list.Find(
					delegate(obj_container p_element)
					{
						return (0 == string.Compare(p_element.get_avatar_db_id(), _z_player_db_id)) ? true : false;
					}
			);
			if (null == _z_obj_container)
				continue;

			_z_return_list.Add(_z_obj_container);
		}

		return _z_return_list;
	}

	public static List<obj_container> get_team_avatar_list(e_panel_team_type p_team_type)
	{
		List<obj_container> _z_return_list = get_team_avatar_list__inner(p_team_type);

		// Only these eight types fall back; any other team type can come back as an empty list.
		if (null == _z_return_list || _z_return_list.Count <= 0)
		{
			if (p_team_type == e_panel_team_type.training_team_1 ||
			    p_team_type == e_panel_team_type.training_team_2 ||
			    p_team_type == e_panel_team_type.training_team_3 ||
			    p_team_type == e_panel_team_type.training_team_4 ||
				p_team_type == e_panel_team_type.training_team_5 ||
				p_team_type == e_panel_team_type.timecrack_team_1 ||
				p_team_type == e_panel_team_type.timecrack_team_2 ||
				p_team_type == e_panel_team_type.pvp_offense_team)
			{
				// 훈련대, 시간의 균열 팀이 비어있다면 일반 강화팀을 가져온다.				
				_z_return_list = get_team_avatar_list__inner(e_panel_team_type.normal_team);
			}
		}

		return _z_return_list;
	}

	public static List<obj_container> get_team_avatar_list()
	{
		obj_control _z_self_control = mgr_obj.singleton.get_self_control();
		List<obj_container> _z_return_list = new List<obj_container>();

		// Order follows enumeration of the dictionary's values, which Dictionary does not promise
		// to match insertion order.
		foreach (obj_container _z_container in _z_self_control._dic_team_friend.Values)
		{
			_z_return_list.Add(_z_container);
		}

		return _z_return_list;
	}
}
