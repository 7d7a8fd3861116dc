/*
 * Builds, on first use, the dungeon structures that the accessors query, from table_local_map and
 * table_scene. make_dungeon_data groups local maps by difficulty, joins each easy map with its
 * normal and hard counterparts into one dungeon_act for _dungeon_group, puts maps of every other
 * difficulty into _dungeon_group__episode, and groups weekly and trial scenes by medium category.
 * Every public lookup, and the inner slot search, first calls make_dungeon_data if _data_prepared
 * is false. set_data_before_start_dungeon only stores the slot and its origin flag for other code
 * to read.
 */
using UnityEngine;
using System.Collections.Generic;
using ZENVOVIA;

public class mgr_dungeon_map : MonoBehaviour
{
	/// <summary>
	/// Set only through set_data_before_start_dungeon along with the flag below.
	/// </summary>
	public util_dungeon.dungeon_slot_info _current_dungeon_slot_info = null;
	public bool _is_current_dungeon_from_orig = false;
	public int _current_normal_dungeon_index = 0;
	public e_dungeon_difficulty _current_dungeon_difficulty_enum = e_dungeon_difficulty.EASY;
	public e_episode_difficulty _current_episode_difficulty_enum = e_episode_difficulty.DIFFICULTY1;

	/// <summary>
	/// Set at the end of make_dungeon_data; the accessors check it to build the data lazily.
	/// </summary>
	private bool _data_prepared = false;
	/// <summary>
	/// Scratch flag reused by both act loops so that exactly one act per group is marked as the
	/// first quest.
	/// </summary>
	private bool _first_quest_created = false;
	private util_dungeon.dungeon_group _dungeon_group = new util_dungeon.dungeon_group();
	private util_dungeon.dungeon_group _dungeon_group__episode = new util_dungeon.dungeon_group();

	/// <summary>
	/// Keyed by scene medium category; each list holds the scenes of that category in table order.
	/// </summary>
	private Dictionary<int, List<scene_info>> _weekly_dungeon_list = new Dictionary<int, List<scene_info>>();
	private Dictionary<int, List<scene_info>> _trial_dungeon_list = new Dictionary<int, List<scene_info>>();

	private static mgr_dungeon_map m_singleton;

	public static mgr_dungeon_map singleton
	{
		get
		{
			return m_singleton;
		}			
	}

	void Awake()
	{
		m_singleton = this;
	}

	public void set_data_before_start_dungeon(util_dungeon.dungeon_slot_info p_dungeon_slot_info, bool p_is_current_dungeon_from_orig)
	{
		_current_dungeon_slot_info = p_dungeon_slot_info;
		_is_current_dungeon_from_orig = p_is_current_dungeon_from_orig;
	}

	public void make_dungeon_data()
	{
		// Each dictionary is keyed by medium category.
		Dictionary<int, info_local_map> _z_easy_dungeon_dic		= new Dictionary<int, info_local_map>();
		Dictionary<int, info_local_map> _z_normal_dungeon_dic	= new Dictionary<int, info_local_map>();
		Dictionary<int, info_local_map> _z_hard_dungeon_dic		= new Dictionary<int, info_local_map>();
		Dictionary<int, info_local_map> _z_episode_dungeon_dic	= new Dictionary<int, info_local_map>();

		// 먼저 난이도별로 로컬맵 정보를 분류한다(에피소드 포함).
		foreach (info_local_map _z_li in table_local_map.singleton._dic_info.Values)
		{
			// Dictionary.Add throws if two maps of the same difficulty share a medium category.
			switch (_z_li.info_difficulty)
			{
				case e_dungeon_difficulty.EASY:
					_z_easy_dungeon_dic.Add(_z_li.info_medium_category, _z_li);
					break;
				case e_dungeon_difficulty.NORMAL:
					_z_normal_dungeon_dic.Add(_z_li.info_medium_category, _z_li);
					break;
				case e_dungeon_difficulty.HARD:
					_z_hard_dungeon_dic.Add(_z_li.info_medium_category, _z_li);
					break;
				default:
					_z_episode_dungeon_dic.Add(_z_li.info_medium_category, _z_li);
					break;
			}
		}

		_first_quest_created = false;

		// Normal and hard maps are found by offset from the easy map's medium category: easy 5
		// pairs with normal 1005 and hard 2005.
		int _z_normal_medium_category_index_interval = 1000;
		int _z_hard_medium_category_index_interval = 2000;

		// 위에서 분류된 쉬움 던전 정보을 토대로 쉬움/보통/어려움 던전 정보를 합쳐서 DUNGEON ACT 를 만든다. 
		foreach (info_local_map _z_li in _z_easy_dungeon_dic.Values)
		{
			int _z_normal_medium_category_index = _z_li.info_medium_category + _z_normal_medium_category_index_interval;
			if (false == _z_normal_dungeon_dic.ContainsKey(_z_normal_medium_category_index))
			{
				log_reporter.ReportError("false == _normal_dungeon_dic.ContainsKey(_z_normal_medium_category_index), _z_normal_medium_category_index : " + _z_normal_medium_category_index.ToString());
				continue;
			}
			info_local_map _z_normal_info = _z_normal_dungeon_dic[_z_normal_medium_category_index];
			// Guards against a null value stored under an existing key; the ContainsKey check
			// above only covers a missing key.
			if (null == _z_normal_info)
			{
				string _z_error_msg = "(medium category = " + _z_li.info_medium_category + ") easy dungeon exists, "
									  + "but (medium category = " + _z_normal_medium_category_index + ") normal dungeon doesn't.";
				log_reporter.ReportError(_z_error_msg);
				continue;
			}

			int _z_hard_medium_category_index = _z_li.info_medium_category + _z_hard_medium_category_index_interval;
			if (false == _z_hard_dungeon_dic.ContainsKey(_z_hard_medium_category_index))
			{
				log_reporter.ReportError("false == _hard_dungeon_dic.ContainsKey(_z_hard_medium_category_index), _z_hard_medium_category_index : " + _z_hard_medium_category_index.ToString());
				continue;
			}
			info_local_map _z_hard_info = _z_hard_dungeon_dic[_z_hard_medium_category_index];
			if (null == _z_hard_info)
			{
				string _z_error_msg = "(medium category = " + _z_li.info_medium_category + ") easy dungeon exists, "
									  + "but (medium category = " + _z_hard_medium_category_index + ") hard dungeon doesn't.";
				log_reporter.ReportError(_z_error_msg);
				continue;
			}

			// 여기서 DUNGEON ACT 를 만든다. 
			util_dungeon.dungeon_act _z_dungeon_act = new util_dungeon.dungeon_act();
			// One act holds all three difficulties of the same dungeon.
			_z_dungeon_act.set_data(_z_li, _z_normal_info, _z_hard_info);

			// Only the first act this loop reaches gets set_first_quest on its easy difficulty;
			// later acts are left as they are.
			if (false == _first_quest_created)
			{
				util_dungeon.dungeon_act_difficulty _z_dungeon_act_easy = _z_dungeon_act.get_dungeon_act_difficulty(e_dungeon_difficulty.EASY);
				if (null != _z_dungeon_act_easy)
				{
					_z_dungeon_act_easy.set_first_quest();
				}
				_first_quest_created = true;
			}

			_dungeon_group.add_dungeon_act(_z_dungeon_act);
		}

		// Reset so that the episode group also marks its own first act.
		_first_quest_created = false;

		// episode 정보를 대상으로 DUNGEON ACT 를 만든다. 
		foreach (info_local_map _z_li in _z_episode_dungeon_dic.Values)
		{
			// 여기서 DUNGEON ACT 를 만든다. 
			util_dungeon.dungeon_act _z_dungeon_act = new util_dungeon.dungeon_act();
			// Episode maps have no normal or hard counterpart, so those slots are passed as null.
			_z_dungeon_act.set_data(_z_li, null, null);

			if (false == _first_quest_created)
			{
				util_dungeon.dungeon_act_difficulty _z_dungeon_act_easy = _z_dungeon_act.get_dungeon_act_difficulty(e_dungeon_difficulty.EASY);
				if (null != _z_dungeon_act_easy)
				{
					_z_dungeon_act_easy.set_first_quest();
				}
				_first_quest_created = true;
			}

			_dungeon_group__episode.add_dungeon_act(_z_dungeon_act);
		}

		// weekly quest, trial quest 리스트
		List<scene_info> _z_lst_weekly_scene_info = table_scene.singleton.get_scene_info_list_with_quest_type(e_quest_type.WEEKLY_QUEST);
		// A null list from table_scene skips this grouping without error.
		if (null != _z_lst_weekly_scene_info)
		{
			for (int _z_ix = 0; _z_ix < _z_lst_weekly_scene_info.Count; ++_z_ix)
			{
				scene_info _z_si = _z_lst_weekly_scene_info[_z_ix];
				if (null == _z_si)
				{
					continue;
				}
				List<scene_info> _z_lst_scene_info = null;
				// Creates the list for a medium category the first time a scene of that category
				// appears.
				if (true == _weekly_dungeon_list.ContainsKey(_z_si.info_medium_category))
				{
					_z_lst_scene_info = _weekly_dungeon_list[_z_si.info_medium_category];
				}
				else
				{
					_z_lst_scene_info = new List<scene_info>();
					_weekly_dungeon_list.Add(_z_si.info_medium_category, _z_lst_scene_info);
				}
				_z_lst_scene_info.Add(_z_si);
			}
		}

		List<scene_info> _z_lst_trial_scene_info = table_scene.singleton.get_scene_info_list_with_quest_type(e_quest_type.TRIAL_QUEST);
		if (null != _z_lst_trial_scene_info)
		{
			for (int _z_ix = 0; _z_ix < _z_lst_trial_scene_info.Count; ++_z_ix)
			{
				scene_info _z_si = _z_lst_trial_scene_info[_z_ix];
				if (null == _z_si)
				{
					continue;
				}
				List<scene_info> _z_lst_scene_info = null;
				if (true == _trial_dungeon_list.ContainsKey(_z_si.info_medium_category))
				{
					_z_lst_scene_info = _trial_dungeon_list[_z_si.info_medium_category];
				}
				else
				{
					_z_lst_scene_info = new List<scene_info>();
					_trial_dungeon_list.Add(_z_si.info_medium_category, _z_lst_scene_info);
				}
				_z_lst_scene_info.Add(_z_si);
			}
		}

		// Set only after every stage above has run, so an exception during building leaves the
		// flag false.
		_data_prepared = true;
	}

	public util_dungeon.dungeon_act get_dungeon_act(int p_normal_dungeon_index)
	{
		// Lazy build: the first caller of any accessor pays for make_dungeon_data.
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		if (null == _dungeon_group)
		{
			return null;
		}
		return _dungeon_group.get_dungeon_act(p_normal_dungeon_index);
	}

	public int get_number_of_dungeon_acts()
	{
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		// Unlike get_dungeon_act, this has no null guard on _dungeon_group.
		return _dungeon_group.get_number_of_dungeon_acts();
	}

	public util_dungeon.dungeon_slot_info find_dungeon_slot_info(int p_quest_index)
	{
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		return _dungeon_group.find_dungeon_slot_info__by_quest_index(p_quest_index);
	}

	public util_dungeon.dungeon_local_map_slot_info find_dungeon_local_slot_info(int p_quest_index)
	{
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		return _dungeon_group.find_dungeon_local_map_slot_info__by_quest_index(p_quest_index);
	}

	public util_dungeon.dungeon_local_map_slot_info find_dungeon_local_slot_info__episode(int p_quest_index)
	{
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		// Searches the episode group; the other finders search the easy/normal/hard group.
		return _dungeon_group__episode.find_dungeon_local_map_slot_info__by_quest_index(p_quest_index);
	}

	public util_dungeon.dungeon_local_map_slot_info get_dungeon_local_map_slot_info(e_dungeon_difficulty p_dungeon_difficulty, e_quest_type p_quest_type, int p_quest_index)
	{
		util_dungeon.dungeon_local_map_slot_info _z_dungeon_local_map_slot_info = null;
		// Only scenario quests and event scenes are handled; any other quest type returns null.
		switch (p_quest_type)
		{
			case e_quest_type.SCENARIO_QUEST:
			case e_quest_type.EVENT_SCENE:
				// -1 disables the repeat-quest filter; the scenario index is matched instead.
				_z_dungeon_local_map_slot_info = get_dungeon_local_map_slot_info__inner(p_dungeon_difficulty, -1, p_quest_index);
				break;
		}
		return _z_dungeon_local_map_slot_info;
	}

	private util_dungeon.dungeon_local_map_slot_info get_dungeon_local_map_slot_info__inner(e_dungeon_difficulty p_dungeon_difficulty, int p_repeat_quest_index, int p_scenario_quest_index)
	{
		if (false == _data_prepared)
		{
			make_dungeon_data();
		}

		if (null == _dungeon_group)
		{
			return null;
		}

		// The target slot is resolved once by quest index; the loop below then matches by
		// reference against it. A non-positive scenario index leaves the target null and disables
		// this filter.
		util_dungeon.dungeon_local_map_slot_info _z_scenario_target = (0 < p_scenario_quest_index) ? _dungeon_group.find_dungeon_local_map_slot_info__by_quest_index(p_scenario_quest_index) : null;

		foreach (util_dungeon.dungeon_act _z_dungeon_act in _dungeon_group._local_map_dungeon_act_list.Values)
		{
			// Checks only the requested difficulty of every act.
			foreach (System.Enum _z_sl_enum in System.Enum.GetValues(typeof(e_dungeon_difficulty)))
			{
				util_dungeon.dungeon_act_difficulty _z_dungeon_act_difficulty = _z_dungeon_act.get_dungeon_act_difficulty((e_dungeon_difficulty)_z_sl_enum);
				// Iterating every enum value but skipping all except p_dungeon_difficulty means
				// each act contributes at most that one difficulty.
				if (null == _z_dungeon_act_difficulty || p_dungeon_difficulty != (e_dungeon_difficulty)_z_sl_enum)
				{
					continue;
				}
				for (int _z_ix = 0; _z_ix < _z_dungeon_act_difficulty._local_map_slot_info_list.Count; ++_z_ix)
				{
					util_dungeon.dungeon_local_map_slot_info _z_li = _z_dungeon_act_difficulty._local_map_slot_info_list[_z_ix];
					if (null == _z_li)
					{
						continue;
					}
					bool _z_found = true;
					// With no positive repeat or scenario index, the first non-null slot of the difficulty is returned.
					if (0 < p_repeat_quest_index && p_repeat_quest_index != _z_li._repeat_slot_info.get_quest_index())
					{
						_z_found = false;
					}
					// When the scenario index is positive but no slot was found for it, the target
					// is null and no non-null slot matches, so the search returns null.
					if (0 < p_scenario_quest_index && _z_scenario_target != _z_li)
					{
						_z_found = false;
					}
					if (true == _z_found)
					{
						return _z_li;						
					}
				}
			}
		}
		return null;
	}

}
