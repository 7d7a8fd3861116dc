/*
 * Helpers and nested model types that track dungeon progress: for a difficulty, they find how far
 * the player has unlocked, describe each quest slot, and work out entry costs and episode access.
 * Acts are read from mgr_dungeon_map.singleton and scanned in order, and a slot's state comes from
 * its repeat quest. A dungeon_act holds three dungeon_act_difficulty objects. Each
 * dungeon_act_difficulty builds a list of dungeon_local_map_slot_info from a local-map table row,
 * and each of those wraps dungeon_slot_info quest objects. Clear and open checks read either the
 * PlayerPrefs key "ClearQuestId" or the server-side quest info on
 * FenteRio.web.singleton._user_info. set_data must run on a difficulty or slot before its getters
 * are used, because those getters dereference the table rows that set_data stores.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The static scans below ask mgr_dungeon_map for an act by its zero-based loop index plus one, and
/// report a missing act through log_reporter before returning a fallback value.
/// </summary>
public class util_dungeon
{
    #region [dungeon acts]

    /// <summary>
    /// Scans every act's slots for the given difficulty and returns a zero-based act index. The
    /// result comes from the last closed slot seen anywhere, capped by the number of acts and by
    /// Constant.Logic._max_open_local_map. If an act is missing, it logs and returns 0.
    /// </summary>
    public static int get_smallest_unlocked_dungeon_act_index(e_dungeon_difficulty p_difficuly)
    {
        int smallest_unlocked_dungeon_act_index = 0;

        // In spite of its name, this holds an act index: the value of i the last time an open or
        // cleared slot was seen.
        int smallest_unlocked_dungeon_slot_index = 0;

        int number_of_dungeon_acts = mgr_dungeon_map.singleton.get_number_of_dungeon_acts();

        bool is_closed_case_exist = false;
        // Example with three acts: act 0 is fully open, act 1 is open at slot 0 and closed at slot
        // 1, and act 2 is closed at slot 0. The closed slot in act 1 records 1, and act 2's closed
        // slot records 1 again, so the result is 1 before the cap is applied.
        for(int i = 0; i < number_of_dungeon_acts ; ++i)
        {
            dungeon_act dungeon_act = mgr_dungeon_map.singleton.get_dungeon_act(i + 1);
            if (dungeon_act == null)
            {
                log_reporter.ReportError("dungeon act is null.");
                return 0;
            }

            dungeon_act_difficulty dungeon_act_difficulty = dungeon_act.get_dungeon_act_difficulty(p_difficuly);

            int number_of_dungeon_slot = dungeon_act_difficulty.get_number_of_dungeon_slot();
            for (int k = 0; k < number_of_dungeon_slot; ++k)
            {
                dungeon_local_map_slot_info local_map_slot_info = dungeon_act_difficulty.get_local_map_slot_info(k);

                dungeon_local_map_slot_info.e_local_map_slot_state state = local_map_slot_info.get_state();
                // A closed slot records the act where an open slot was last seen. The break leaves
                // only the slot loop, so later acts still run and can overwrite this value.
                if (state == dungeon_local_map_slot_info.e_local_map_slot_state.closed)
                {
                    smallest_unlocked_dungeon_act_index = smallest_unlocked_dungeon_slot_index;
                    is_closed_case_exist = true;

					break;
                }
                else
                {
                    smallest_unlocked_dungeon_slot_index = i;
                }
            }
        }

        // The cap is the smaller of the last act index and _max_open_local_map - 1. For example,
        // with 5 acts and a limit of 3, the cap is 2.
        int _max_open_local_map = Constant.Logic._max_open_local_map;

        int smallest_unlocked_dungeon_act_index_MAX = number_of_dungeon_acts - 1;
        if ((_max_open_local_map - 1) < smallest_unlocked_dungeon_act_index_MAX)
            smallest_unlocked_dungeon_act_index_MAX = _max_open_local_map - 1;

        // When no slot in any act is closed, everything counts as unlocked and the cap is
        // returned. With zero acts the cap is at most -1, so that value comes back.
        if(is_closed_case_exist == false)
        {
            smallest_unlocked_dungeon_act_index = smallest_unlocked_dungeon_act_index_MAX;
        }
        else
        {
            if (smallest_unlocked_dungeon_act_index_MAX < smallest_unlocked_dungeon_act_index)
                smallest_unlocked_dungeon_act_index = smallest_unlocked_dungeon_act_index_MAX;
        }

		return smallest_unlocked_dungeon_act_index;
	}
	/// <summary>
	/// Looks only at act p_act_inx, which is zero-based and passed to the manager as p_act_inx + 1.
	/// It returns the index of the last open slot before the first closed one, or -1.
	/// </summary>
	public static int get_smallest_unlocked_dungeon_map_index(int p_act_inx, e_dungeon_difficulty p_difficuly)
	{
		int result = 0;
		// This stays -1 when the very first slot is closed, so that case also returns -1 through
		// the else branch below.
		int last_open_idx = -1;
		int number_of_dungeon_acts = mgr_dungeon_map.singleton.get_number_of_dungeon_acts();

		bool is_closed_case_exist = false;

		int i = p_act_inx;
		{
			dungeon_act dungeon_act = mgr_dungeon_map.singleton.get_dungeon_act(i + 1);
			if (dungeon_act == null)
			{
				log_reporter.ReportError("dungeon act is null.");
				return 0;
			}

			dungeon_act_difficulty dungeon_act_difficulty = dungeon_act.get_dungeon_act_difficulty(p_difficuly);

			int number_of_dungeon_slot = dungeon_act_difficulty.get_number_of_dungeon_slot();
			for (int k = 0; k < number_of_dungeon_slot; ++k)
			{
				dungeon_local_map_slot_info local_map_slot_info = dungeon_act_difficulty.get_local_map_slot_info(k);

				dungeon_local_map_slot_info.e_local_map_slot_state state = local_map_slot_info.get_state();

				if (state == dungeon_local_map_slot_info.e_local_map_slot_state.closed)
				{
					// This assignment is replaced by last_open_idx further down. The method
					// therefore reports the slot before the closed one. For example, with states
					// open, open, closed, it returns 1.
					result = k;
					is_closed_case_exist = true;
					break;
				}
				else
				{
					last_open_idx = k;

					// Reaching slot index 9 while every slot is still open also counts as the
					// found case, so an act with ten or more open slots returns its last open
					// index. If an act with fewer slots is fully open, the flag stays false and -1
					// is returned.
					if (k == 9)
					{
						is_closed_case_exist = true;
					}
				}
			}
		}

		if (is_closed_case_exist == false)
		{
			result = -1;
		}
		else
		{
			result = last_open_idx;
		}

		return result;
	}
    /// <summary>
    /// Returns the last non-closed slot before the first closed slot, in the act chosen by
    /// get_smallest_unlocked_dungeon_act_index. It returns null if that act is missing, has no
    /// slots, or its first slot is closed.
    /// </summary>
    public static dungeon_local_map_slot_info get_smallest_unlocked_localmap(e_dungeon_difficulty p_difficuly)
    {
        dungeon_local_map_slot_info result = null;

        int number_of_dungeon_acts = mgr_dungeon_map.singleton.get_number_of_dungeon_acts();

        {
            // The act comes from the wider scan, so the slots found here always belong to the
            // furthest unlocked act, not to a caller-chosen act.
            int i = get_smallest_unlocked_dungeon_act_index(p_difficuly);
            dungeon_act dungeon_act = mgr_dungeon_map.singleton.get_dungeon_act(i + 1);
            if (dungeon_act == null)
            {
                log_reporter.ReportError("dungeon act is null.");
                return null;
            }

            dungeon_act_difficulty dungeon_act_difficulty = dungeon_act.get_dungeon_act_difficulty(p_difficuly);

            int number_of_dungeon_slot = dungeon_act_difficulty.get_number_of_dungeon_slot();
            for (int k = 0; k < number_of_dungeon_slot; ++k)
            {
                dungeon_local_map_slot_info local_map_slot_info = dungeon_act_difficulty.get_local_map_slot_info(k);

                dungeon_local_map_slot_info.e_local_map_slot_state state = local_map_slot_info.get_state();
                // Slots are treated as a prefix: scanning stops at the first closed slot even if
                // later slots would report as open.
                if (state == dungeon_local_map_slot_info.e_local_map_slot_state.closed)
                {
                    break;
                }
                else
                {
                    result = local_map_slot_info;
                }
            }
        }

        return result;
    }

	/// <summary>
	/// The difficulty counts as open only if the furthest unlocked slot exists and its repeat quest
	/// passes the PlayerPrefs-based open check.
	/// </summary>
	public static bool is_difficulty_opened(e_dungeon_difficulty p_difficulty)
	{
		dungeon_local_map_slot_info _dungeon_local_map_slot_info = get_smallest_unlocked_localmap(p_difficulty);
		if (_dungeon_local_map_slot_info == null)
			return false;

		return _dungeon_local_map_slot_info.is_opened();
	}

    /// <summary>
    /// Returns the enemy for the last non-zero id in the scene's enemy group. For example, ids
    /// [101, 102, 0, 0] give enemy 102. It returns null if the scene info or the group is missing,
    /// the group is empty, or every id is zero.
    /// </summary>
    public static info_enemy get_dungeon_info_enemy_last_index(dungeon_slot_info p_dungeon_slot_info)
    {
        bool succeed = true;
        int enemy_info_id = 0;

        scene_info _z_scene_info = p_dungeon_slot_info.get_scene_info();
        if (_z_scene_info == null)
        {
            log_reporter.ReportError("null == _z_scene_info");
            return null;
        }

        int info_mon_group_id = _z_scene_info.info_mon_group_id;

        info_enemy_group _z_info_enemy_group = table_enemy.singleton.find_enemy_group(info_mon_group_id);
        if (_z_info_enemy_group == null)
        {
            log_reporter.ReportError(string.Format("[기획팀체크] There is no enemy group in table. groud id = {0}", info_mon_group_id));
            succeed = false;
        }
        else if (_z_info_enemy_group.info_enemy.Length <= 0)
        {
            log_reporter.ReportError("info_enemy.Length <= 0");
            succeed = false;
        }

        if (succeed == true)
        {
            // The scan walks backward from the end, so trailing zero entries are skipped. The
            // first non-zero id found is kept.
            for (int i = _z_info_enemy_group.info_enemy.Length - 1; 0 <= i; --i)
            {
                enemy_info_id = _z_info_enemy_group.info_enemy[i];
                if (enemy_info_id != 0)
                {
                    break;
                }
            }
        }

        // enemy_info_id is still 0 when a lookup failed or all entries were zero, and both cases
        // return null without calling find_enemy.
        if (enemy_info_id == 0)
            return null;

        return table_enemy.singleton.find_enemy(enemy_info_id);

    }

    public static void get_dungeon_enemy_info_avatar_list(util_dungeon.dungeon_slot_info p_dungeon_slot_info, ref List<info_avatar> p_enemy_info_avatar_list, ref List<info_avatar> p_boss_info_avatar_list)
    {
        scene_info _z_scene_info = p_dungeon_slot_info.get_scene_info();

    }

    #endregion

    #region [dungeon slot info]

    /// <summary>
    /// Holds acts keyed by the info_id of their easy local-map row, and searches them for quest
    /// slots across all difficulties.
    /// </summary>
    public class dungeon_group
    {
        public Dictionary<int, dungeon_act> _local_map_dungeon_act_list = new Dictionary<int, dungeon_act>();


        public dungeon_group()
        {

        }

        public void add_dungeon_act(dungeon_act p_dungeon_act)
        {
            // A duplicate easy index is logged and ignored, so the act added first stays in the
            // dictionary.
            if (_local_map_dungeon_act_list.ContainsKey(p_dungeon_act.get_easy_dungeon_index()) == true)
            {
                log_reporter.ReportError("key already exist.");
                return;
            }

            _local_map_dungeon_act_list.Add(p_dungeon_act.get_easy_dungeon_index(), p_dungeon_act);
        }

        /// <summary>
        /// Despite the parameter's name, the key looked up is the easy local-map info_id set by
        /// dungeon_act.set_data. A missing key logs and returns null.
        /// </summary>
        public dungeon_act get_dungeon_act(int p_normal_index)
        {
            if (_local_map_dungeon_act_list.ContainsKey(p_normal_index) == false)
            {
                log_reporter.ReportError("key doesnot exist.");
                return null;
            }

            return _local_map_dungeon_act_list[p_normal_index];
        }

        public int get_number_of_dungeon_acts()
        {
            return _local_map_dungeon_act_list.Count;
        }

        /// <summary>
        /// Returns the first slot whose quest id matches, checking acts in dictionary enumeration
        /// order, then each difficulty, then each local-map slot. Every listed slot must have a
        /// repeat slot with quest info, because get_quest_index dereferences both.
        /// </summary>
        public dungeon_slot_info find_dungeon_slot_info__by_quest_index(int p_quest_index)
        {
            foreach (dungeon_act _z_dungeon_act in _local_map_dungeon_act_list.Values)
            {
                // Difficulties cast from 1 to 3 are searched here (i <= 3), the same as the
                // local-map-slot search below.
                for (int i = 1; i <= 3; ++i)
                {

                    e_dungeon_difficulty difficulty = (e_dungeon_difficulty)i;

                    dungeon_act_difficulty _z_dungeon_act_difficulty = _z_dungeon_act.get_dungeon_act_difficulty(difficulty);
                    if (_z_dungeon_act_difficulty == null)
                        continue;

                    for (int j = 0; j < _z_dungeon_act_difficulty._local_map_slot_info_list.Count; ++j)
                    {
                        dungeon_local_map_slot_info _z_dungeon_local_map_slot_info = _z_dungeon_act_difficulty._local_map_slot_info_list[j];
                        if (_z_dungeon_local_map_slot_info == null)
                            continue;

                        // Within one local-map slot the repeat quest is tested before the scenario
                        // quest. If both used the same id, the repeat slot would win.
                        if (_z_dungeon_local_map_slot_info._repeat_slot_info.get_quest_index() == p_quest_index)
                        {
                            return _z_dungeon_local_map_slot_info._repeat_slot_info;
                        }

                        if (_z_dungeon_local_map_slot_info._scenario_slot_info != null && _z_dungeon_local_map_slot_info._scenario_slot_info.get_quest_index() == p_quest_index)
                        {
                            return _z_dungeon_local_map_slot_info._scenario_slot_info;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the same search order as find_dungeon_slot_info__by_quest_index, but returns the
        /// enclosing local-map slot rather than the matching quest slot.
        /// </summary>
        public dungeon_local_map_slot_info find_dungeon_local_map_slot_info__by_quest_index(int p_quest_index)
        {
            foreach (dungeon_act _z_dungeon_act in _local_map_dungeon_act_list.Values)
            {
                for (int i = 1; i <= 3; ++i)
                {

                    e_dungeon_difficulty difficulty = (e_dungeon_difficulty)i;

                    dungeon_act_difficulty _z_dungeon_act_difficulty = _z_dungeon_act.get_dungeon_act_difficulty(difficulty);
                    if (_z_dungeon_act_difficulty == null)
                        continue;

                    for (int j = 0; j < _z_dungeon_act_difficulty._local_map_slot_info_list.Count; ++j)
                    {
                        dungeon_local_map_slot_info _z_dungeon_local_map_slot_info = _z_dungeon_act_difficulty._local_map_slot_info_list[j];
                        if (_z_dungeon_local_map_slot_info == null)
                            continue;

                        if (_z_dungeon_local_map_slot_info._repeat_slot_info.get_quest_index() == p_quest_index)
                        {
                            return _z_dungeon_local_map_slot_info;
                        }

                        if (_z_dungeon_local_map_slot_info._scenario_slot_info != null && _z_dungeon_local_map_slot_info._scenario_slot_info.get_quest_index() == p_quest_index)
                        {
                            return _z_dungeon_local_map_slot_info;
                        }
                    }
                }
            }

            return null;

        }
    }

    /// <summary>
    /// Groups the easy, normal and hard versions of one act. Each version is a
    /// dungeon_act_difficulty.
    /// </summary>
    public class dungeon_act
    {
        private int _easy_dungeon_index = 0;

        public dungeon_act_difficulty _easy_act = null;
        public dungeon_act_difficulty _normal_act = null;
        public dungeon_act_difficulty _hard_act = null;

        /// <summary>
        /// All three difficulty objects exist from construction, so get_dungeon_act_difficulty
        /// never returns null for EASY, NORMAL or HARD. A difficulty that set_data never filled has
        /// an empty slot list and no table row.
        /// </summary>
        public dungeon_act()
        {
            _easy_act = new dungeon_act_difficulty();
            _normal_act = new dungeon_act_difficulty();
            _hard_act = new dungeon_act_difficulty();
        }

        /// <summary>
        /// The easy row is required, since its info_id becomes the act's key in dungeon_group. The
        /// normal and hard rows may be null, and those difficulties are then left unfilled.
        /// </summary>
        public void set_data(info_local_map p_info_local_map__easy, info_local_map p_info_local_map__normal, info_local_map p_info_local_map__hard)
        {
            _easy_dungeon_index = p_info_local_map__easy.info_id;

            _easy_act.set_data(p_info_local_map__easy);

            if (p_info_local_map__normal != null)
            {
                _normal_act.set_data(p_info_local_map__normal);
            }

            if (p_info_local_map__hard != null)
            {
                _hard_act.set_data(p_info_local_map__hard);
            }
        }

        public int get_easy_dungeon_index()
        {
            return _easy_dungeon_index;
        }

        /// <summary>
        /// Each case reads that difficulty's table row, so the row must have been set. Any
        /// difficulty other than the three listed returns 0.
        /// </summary>
        public int get_resource_id(e_dungeon_difficulty p_difficuly)
        {
            switch (p_difficuly)
            {
                case e_dungeon_difficulty.EASY:
                    return _easy_act.get_resource_id();
                case e_dungeon_difficulty.NORMAL:
                    return _normal_act.get_resource_id();
                case e_dungeon_difficulty.HARD:
                    return _hard_act.get_resource_id();
            }

            return 0;
        }

        /// <summary>
        /// Any value other than EASY, NORMAL or HARD returns null. The quest searches in
        /// dungeon_group skip that null.
        /// </summary>
        public dungeon_act_difficulty get_dungeon_act_difficulty(e_dungeon_difficulty p_difficuly)
        {
            switch (p_difficuly)
            {
                case e_dungeon_difficulty.EASY:
                    return _easy_act;
                case e_dungeon_difficulty.NORMAL:
                    return _normal_act;
                case e_dungeon_difficulty.HARD:
                    return _hard_act;
            }

            return null;
        }
    }

    /// <summary>
    /// One difficulty of one act: it keeps the local-map table row and the slots built from that
    /// row's repeat quest ids.
    /// </summary>
    public class dungeon_act_difficulty
    {
        private info_local_map _info_local_map = null;

        public List<dungeon_local_map_slot_info> _local_map_slot_info_list = new List<dungeon_local_map_slot_info>();

        public dungeon_act_difficulty()
        {

        }

        /// <summary>
        /// Marks the scenario quest of the first slot as the first quest. Nothing happens when the
        /// list is empty or that slot has no scenario quest, which is always true for slots built
        /// by set_data here.
        /// </summary>
        public void set_first_quest()
        {
            if (_local_map_slot_info_list.Count <= 0)
                return;
            _local_map_slot_info_list[0].set_first_quest();
        }

        /// <summary>
        /// Builds the slots from the row's repeat quest ids. New entries are appended to the
        /// existing list, which is not cleared first, so a second call adds the slots again.
        /// </summary>
        public void set_data(info_local_map p_info_local_map)
        {
            _info_local_map = p_info_local_map;

            List<dungeon_slot_info> _z_repeat_slot_info_list = new List<dungeon_slot_info>();

            // An id is dropped if it is zero or negative, missing from table_quest, or rejected by
            // dungeon_slot_info.set_data. For example, ids [11, 0, 13] produce two slots.
            for (int i = 0; i < p_info_local_map.info_repeat_quest_id_list.Length; ++i)
            {
                int _info_repeat_quest_id = p_info_local_map.info_repeat_quest_id_list[i];
                if (_info_repeat_quest_id <= 0)
                    continue;

                info_quest _z_info_quest = table_quest.singleton.find_quest(_info_repeat_quest_id);
                if (_z_info_quest == null)
                    continue;

                dungeon_slot_info _z_repeat_slot_info = new dungeon_slot_info();
                if (_z_repeat_slot_info.set_data(get_dungeon_act_index(), _info_repeat_quest_id, _z_info_quest.info_quest_type) == false)
                    continue;

                _z_repeat_slot_info_list.Add(_z_repeat_slot_info);
            }

            // A slot's index is its position among the kept quests, not its position in the table
            // array. In the example above, quest 13 gets slot index 1.
            for (int i = 0; i < _z_repeat_slot_info_list.Count; ++i)
            {
                dungeon_slot_info _z_repeat_slot_info = _z_repeat_slot_info_list[i];

                dungeon_local_map_slot_info _z_local_map_slot_info = new dungeon_local_map_slot_info();
                // This uses the overload without a scenario slot, so _scenario_slot_info stays
                // null for every slot built here.
                _z_local_map_slot_info.set_data(_info_local_map.info_difficulty, get_dungeon_act_index(), i, _z_repeat_slot_info);

                _local_map_slot_info_list.Add(_z_local_map_slot_info);


            }
        }

        /// <summary>
        /// Derives the act index from the row id by subtracting 8 for each difficulty step above 1.
        /// For example, with info_difficulty cast to 3 and info_id 20, the offset is 16 and the
        /// result is 4. The row must already be set.
        /// </summary>
        public int get_dungeon_act_index()
        {
            int difficulty_offset = 8 * ((int)_info_local_map.info_difficulty - 1);
            return _info_local_map.info_id - difficulty_offset;
        }

        public int get_info_local_map_id()
        {
            return _info_local_map.info_id;
        }

        public int get_resource_id()
        {
            return _info_local_map.info_resource_id;
        }

        public string get_title()
        {
            return table_string.singleton.get_string_by_key(_info_local_map.info_title_id);
        }

        public int get_number_of_dungeon_slot()
        {
            return _local_map_slot_info_list.Count;
        }

        /// <summary>
        /// The index must be in range 0 to Count - 1, otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public dungeon_local_map_slot_info get_local_map_slot_info(int p_index)
        {
            return _local_map_slot_info_list[p_index];
        }
    }

    /// <summary>
    /// One position on a local map for one difficulty. It pairs an optional scenario quest with a
    /// repeat quest and remembers its act, slot index and difficulty, so the same position can be
    /// found under another difficulty.
    /// </summary>
    public class dungeon_local_map_slot_info
    {
        public enum e_local_map_slot_state
        {
            closed = 0,
            scenario_opened,
            cleared
        }

        public int _dungeon_act_index = 0;
        public int _dungeon_slot_index = 0;
        public dungeon_slot_info _scenario_slot_info = null;
        public dungeon_slot_info _repeat_slot_info = null;

        public e_dungeon_difficulty _difficulty = e_dungeon_difficulty.NONE;

        public dungeon_local_map_slot_info()
        {

        }

        public void set_first_quest()
        {
            if(_scenario_slot_info != null)
            {
                _scenario_slot_info.set_first_quest();
            }
        }

        public void set_data(e_dungeon_difficulty p_difficulty, int p_dungeon_act_id, int p_dungeon_slot_index, dungeon_slot_info p_repeat_slot_info)
        {
            _dungeon_act_index = p_dungeon_act_id;
            _dungeon_slot_index = p_dungeon_slot_index;
            _repeat_slot_info = p_repeat_slot_info;

            _difficulty = p_difficulty;
        }

        public void set_data(e_dungeon_difficulty p_difficulty, int p_dungeon_act_id, int p_dungeon_slot_index, dungeon_slot_info p_scenario_slot_info, dungeon_slot_info p_repeat_slot_info)
        {
            _dungeon_act_index = p_dungeon_act_id;
            _dungeon_slot_index = p_dungeon_slot_index;
            _scenario_slot_info = p_scenario_slot_info;
            _repeat_slot_info = p_repeat_slot_info;

            _difficulty = p_difficulty;
        }

        /// <summary>
        /// The scenario quest is offered while it exists and is not cleared. After that the repeat
        /// quest is used. A scenario quest of any type other than REPEAT_QUEST logs and reports not
        /// cleared, so it would keep being returned.
        /// </summary>
        public dungeon_slot_info get_current_dungeon_slot_info()
        {
            if (_scenario_slot_info != null && _scenario_slot_info.is_cleared() == false)
                return _scenario_slot_info;

            return _repeat_slot_info;
        }

        /// <summary>
        /// The state comes only from the repeat quest: cleared takes precedence over opened. A
        /// missing repeat quest, or one whose type is not REPEAT_QUEST, reads as closed because
        /// is_cleared and is_opened log and return false for other types.
        /// </summary>
        public e_local_map_slot_state get_state()
        {
            if (_repeat_slot_info != null && _repeat_slot_info.is_cleared())
                return e_local_map_slot_state.cleared;

            if (_repeat_slot_info != null && _repeat_slot_info.is_opened())
                return e_local_map_slot_state.scenario_opened;

            return e_local_map_slot_state.closed;
        }

        /// <summary>
        /// This calls is_quest_cleared directly, so unlike get_state it ignores the quest type and
        /// only compares ids against PlayerPrefs.
        /// </summary>
        public bool is_cleared()
        {
            if (_repeat_slot_info != null && _repeat_slot_info.is_quest_cleared() == true)
                return true;

            return false;
        }

        public bool is_opened()
        {
            if (_repeat_slot_info != null && _repeat_slot_info.is_opened() == true)
                return true;

            return false;
        }

        /// <summary>
        /// A slot is final when it has no next slot, or when the next slot belongs to an earlier
        /// act. For example, if this slot is in act 3 and the next one is in act 1, it is final.
        /// </summary>
        public bool is_final_dungeon()
        {
            dungeon_local_map_slot_info _z_dungeon_local_map_slot_info = get_next_local_map_slot_info();
            if (_z_dungeon_local_map_slot_info == null)
                return true;

            return _z_dungeon_local_map_slot_info._dungeon_act_index < this._dungeon_act_index;
        }

        public dungeon_local_map_slot_info get_next_local_map_slot_info()
        {
            if (_repeat_slot_info == null)
                return null;

            // The repeat slot must have scene info here. info_next is a local-map slot id, and
            // zero or negative values mean there is no next slot.
            int info_local_map_id__next = _repeat_slot_info.get_scene_info().info_next;
            if (info_local_map_id__next <= 0)
                return null;

            dungeon_local_map_slot_info _z_dungeon_local_map_slot_info__next = mgr_dungeon_map.singleton.find_dungeon_local_slot_info(info_local_map_id__next);
            // An id that the manager cannot resolve is logged, and null is still returned, which
            // is_final_dungeon then treats as final.
            if (_z_dungeon_local_map_slot_info__next == null)
            {
                log_reporter.ReportError("null == _z_dungeon_local_map_slot_info__next");
            }

            return _z_dungeon_local_map_slot_info__next;
        }

        public dungeon_local_map_slot_info get_prev_local_map_slot_info()
        {
            if (_repeat_slot_info == null)
                return null;

            int info_local_map_id__prev = _repeat_slot_info.get_scene_info().info_previous;
            if (info_local_map_id__prev <= 0)
                return null;

            dungeon_local_map_slot_info _z_dungeon_local_map_slot_info__prev = mgr_dungeon_map.singleton.find_dungeon_local_slot_info(info_local_map_id__prev);
            if (_z_dungeon_local_map_slot_info__prev == null)
            {
                log_reporter.ReportError("null == _z_dungeon_local_map_slot_info__prev");
            }

            return _z_dungeon_local_map_slot_info__prev;
        }

        public e_dungeon_difficulty get_difficulty()
        {
            return _difficulty;
        }

        /// <summary>
        /// Returns the slot with the same act and slot index under another difficulty. It returns
        /// this slot when the difficulty already matches, and null when that difficulty has no
        /// matching slot.
        /// </summary>
        public dungeon_local_map_slot_info get_dungeon_local_map_slot_info_with_other_difficulty(e_dungeon_difficulty p_difficulty)
        {
            if (_difficulty == p_difficulty)
                return this;

            // _dungeon_act_index is the value derived by get_dungeon_act_index when the slot was
            // built, and it is passed to the manager as is.
            dungeon_act _z_dungeon_act = mgr_dungeon_map.singleton.get_dungeon_act(_dungeon_act_index);

            dungeon_act_difficulty _danoh = _z_dungeon_act.get_dungeon_act_difficulty(p_difficulty);
            if (_danoh == null)
                return null;

            // List.Find returns null when no slot in the other difficulty has the same
            // _dungeon_slot_index.
            return _danoh._local_map_slot_info_list.Find((dungeon_local_map_slot_info obj) => { return obj._dungeon_slot_index == _dungeon_slot_index; });
        }
    }

    /// <summary>
    /// One playable quest: its table row, scene, quest type, and optional episode or opponent data,
    /// plus the open, clear and cost checks that read player progress.
    /// </summary>
    public class dungeon_slot_info
    {
        private ZENVOVIA.e_quest_type _quest_type;
        private int _dungeon_act_index = 0;
        private info_quest _info_quest = null;
        private scene_info _scene_info = null;
        private FenteRio.user_info _opponent_user_info = null;
        private info_episode _info_episode = null;
        private FenteRio.st_crusader _st_crusader = null;
        private e_panel_team_type _team_type;
        /// <summary>
        /// Set only by set_first_quest and reset by set_data. Among the open checks, only
        /// is_scenario_quest_opened reads it.
        /// </summary>
        private bool _is_first_quest = false;
        /// <summary>
        /// Set only by the two-argument set_info__episode_info, even when that call fails.
        /// </summary>
        public int _local_episode_ui_index;
        public bool _is_orig_dungeon = false;

        public dungeon_slot_info()
        {

        }

        public void set_team_type(e_panel_team_type p_team_type)
        {
            _team_type = p_team_type;
        }

        public e_panel_team_type get_team_type()
        {
            return _team_type;
        }

        public FenteRio.st_crusader get_st_crusader()
        {
            return _st_crusader;
        }

        private void set_quest_type(ZENVOVIA.e_quest_type p_quest_type)
        {
            _quest_type = p_quest_type;
        }

        /// <summary>
        /// Loads the quest row for a quest id. It returns false when the quest, or a required
        /// scene, is missing from the tables.
        /// </summary>
        public bool set_data(int p_dungeon_act_index, int p_quest_index, ZENVOVIA.e_quest_type p_quest_type)
        {
            // The act index is stored before any check, so it is kept even when the call returns
            // false.
            _dungeon_act_index = p_dungeon_act_index;

            // A quest id of 0 succeeds without loading anything, which leaves _info_quest null, so
            // get_quest_index and the clear checks cannot be used on such a slot.
            if (p_quest_index == 0)
                return true;

            _info_quest = table_quest.singleton.find_quest(p_quest_index);
            if (_info_quest == null)
            {
                log_reporter.ReportError("[기획팀체크] info_quest가 없습니다. quest id = " + p_quest_index);
                return false;
            }

            set_quest_type(p_quest_type);

            // Opponent-based quest types skip the scene lookup, so _scene_info keeps its previous
            // value, which is null on a new instance. Every other type must have a scene row.
            if (p_quest_type == ZENVOVIA.e_quest_type.USER_PVP ||
                p_quest_type == ZENVOVIA.e_quest_type.USER_TPVP ||
                p_quest_type == ZENVOVIA.e_quest_type.CRUSADER_QUEST ||
                p_quest_type == ZENVOVIA.e_quest_type.INVASION_QUEST)
            {

            }
            else
            {
                _scene_info = table_scene.singleton.find_info(_info_quest.info_scene_id);
                if (_scene_info == null)
                {
                    log_reporter.ReportError("[기획팀체크] scene_info가 없습니다. quest id = " + p_quest_index + " scene id = " + _info_quest.info_scene_id);
                    return false;
                }
            }

            _is_first_quest = false;

            set_data__episode();

            return true;
        }

        public int get_dungeon_act_index()
        {
            return _dungeon_act_index;
        }

        public void set_info__user_info_for_pvp(FenteRio.user_info p_opponent_user_info)
        {
            _opponent_user_info = p_opponent_user_info;
        }

        public void set_info__user_info_for_tpvp(FenteRio.user_info p_opponent_user_info)
        {
            _opponent_user_info = p_opponent_user_info;
        }

        public void set_info__user_info_for_crusader(FenteRio.user_info p_opponent_user_info, FenteRio.st_crusader p_st_crusader)
        {
            _opponent_user_info = p_opponent_user_info;
            _st_crusader = p_st_crusader;
        }

        public FenteRio.user_info get_opponent_user_info()
        {
            return _opponent_user_info;
        }

        public void set_info_episode(info_episode p_info_episode)
        {
            _info_episode = p_info_episode;
        }

        /// <summary>
        /// The act index comes from the manager's lookup by the scene's quest id, or -1 if no slot
        /// has that quest. p_scene_info must not be null.
        /// </summary>
        public void set_info__scene_info(scene_info p_scene_info)
        {
            int dungeon_act_index = -1;
            dungeon_slot_info slot_info = mgr_dungeon_map.singleton.find_dungeon_slot_info(p_scene_info.info_quest_id);
            if (slot_info != null)
            {
                dungeon_act_index = slot_info.get_dungeon_act_index();
            }

           _dungeon_act_index = dungeon_act_index;

            _scene_info = p_scene_info;
            // If the quest row is missing, this logs and returns with the scene and act index
            // already replaced, but with the old quest type.
            _info_quest = table_quest.singleton.find_quest(_scene_info.info_quest_id);
            if (_info_quest == null)
            {
                log_reporter.ReportError("[기획팀체크] info_quest가 없습니다. quest id = " + _scene_info.info_quest_id);
                return;
            }

            set_quest_type(_scene_info.info_large_category);

            set_data__episode();
        }

        private void set_data__episode()
        {
        }

        /// <summary>
        /// The UI index is stored whatever the result of the one-argument overload, which it calls
        /// first.
        /// </summary>
        public bool set_info__episode_info(info_episode p_info_episode, int p_local_inx)
        {
            bool result = set_info__episode_info(p_info_episode);
            _local_episode_ui_index = p_local_inx;
            return result;
        }

        /// <summary>
        /// Loads an episode's quest and scene. If the episode's quest is not cleared yet, the
        /// matching scenario quest and its scene are used instead, when the local map lists one.
        /// </summary>
        public bool set_info__episode_info(info_episode p_info_episode)
        {
            // The type and episode are set before any lookup, so they stay set even when this
            // returns false.
            set_quest_type(ZENVOVIA.e_quest_type.EPISODE_QUEST);
            _info_episode = p_info_episode;

            _info_quest = table_quest.singleton.find_quest(p_info_episode.info_quest_id);
            if (_info_quest == null)
            {
                log_reporter.ReportError(string.Format("[기획팀체크] can't find quest info. index:{0}.", p_info_episode.info_quest_id));
                return false;
            }

            int info_scene_id = _info_quest.info_scene_id;
            scene_info _z_scene_info = table_scene.singleton.find_info(info_scene_id);
            if (_z_scene_info == null)
            {
                log_reporter.ReportError(string.Format("[기획팀체크] can't find scene info. index:{0}.", info_scene_id));
                return false;
            }

            // is_cleared only handles REPEAT_QUEST and the type was just set to EPISODE_QUEST,
            // so the quest's clear state is read directly.
            bool clear = is_quest_cleared();
            if (false == clear)
            {
                info_local_map local_map = table_local_map.singleton.get_info_local_map(_z_scene_info.info_medium_category);
                if (local_map != null)
                {
                    // Finds where the episode's quest sits in the local map's repeat list. -1
                    // means it is not listed, and the repeat quest's own scene is kept.
                    int nIndex = Array.FindIndex(local_map.info_repeat_quest_id_list, (int id) => { return (id == _info_quest.info_id); });
                    if (nIndex != -1)
                    {
                        // The scenario quest at the same position is used. For example, repeat ids
                        // [501, 502] with scenario ids [601, 602] turn quest 502 into 602. The
                        // scenario list must have an entry at that position.
                        int info_scenario_quest_id_list = local_map.info_scenario_quest_id_list[nIndex];
                        _info_quest = table_quest.singleton.find_quest(info_scenario_quest_id_list);
                        if (_info_quest == null)
                        {
                            log_reporter.ReportError(string.Format("[기획팀체크] can't find quest info. index:{0}.", info_scenario_quest_id_list));
                            // If the scenario quest is missing, the repeat quest at that position
                            // is loaded again, which is the episode's own quest.
                            info_scenario_quest_id_list = local_map.info_repeat_quest_id_list[nIndex];
                            _info_quest = table_quest.singleton.find_quest(info_scenario_quest_id_list);
                        }

                        info_scene_id = _info_quest.info_scene_id;
                        _z_scene_info = table_scene.singleton.find_info(info_scene_id);
                        if (_z_scene_info == null)
                        {
                            log_reporter.ReportError(string.Format("[기획팀체크] can't find scene info. index:{0}.", info_scene_id));
                            return false;
                        }
                    }
                }
            }

            // _scene_info is assigned only on success, so a failed call keeps the previous scene.
            _scene_info = _z_scene_info;
            return true;
        }

        public void set_first_quest()
        {
            _is_first_quest = true;
        }

        public scene_info get_scene_info()
        {
            return _scene_info;
        }

        public info_quest get_info_quest()
        {
            return _info_quest;
        }

        public int get_quest_index()
        {
            return _info_quest.info_id;
        }

        public int get_mem_id()
        {
            return _info_quest.info_value_consume;
        }

        public ZENVOVIA.e_quest_type get_quest_type()
        {
            return _quest_type;
        }

        public info_episode get_info_episode()
        {
            return _info_episode;
        }

        /// <summary>
        /// Only REPEAT_QUEST is handled. Every other type logs an error and reports not cleared.
        /// </summary>
        public bool is_cleared()
        {
            switch (_quest_type)
            {
                case ZENVOVIA.e_quest_type.REPEAT_QUEST:
                    {
						return is_quest_cleared();
                    }
            }

            log_reporter.ReportError("not implemented case. _quest_type = " + _quest_type);
            return false;
        }
		/// <summary>
		/// Only REPEAT_QUEST is handled. Every other type logs an error and reports not opened.
		/// </summary>
		public bool is_opened()
		{
			switch (_quest_type)
			{
				case ZENVOVIA.e_quest_type.REPEAT_QUEST:
					{
						return is_quest_opened();
					}
			}

			log_reporter.ReportError("not implemented case. _quest_type = " + _quest_type);
			return false;

		}
		/// <summary>
		/// Compares the quest id with the single highest-clear value stored under "ClearQuestId",
		/// which defaults to 0. For example, a stored 1005 counts quests 1003 and 1005 as cleared
		/// but not 1006.
		/// </summary>
		public bool is_quest_cleared()
		{
			int nClearQuestId = PlayerPrefs.GetInt("ClearQuestId", 0);

			if (nClearQuestId >= _info_quest.info_id)
				return true;

			return false;
		}
		/// <summary>
		/// A quest opens when the stored clear id equals its required quest. With no clear stored,
		/// this includes any quest whose required quest is 0.
		/// </summary>
		private bool is_quest_opened()
		{
			int nClearQuestId = PlayerPrefs.GetInt("ClearQuestId", 0);

			if (nClearQuestId == _info_quest.info_request_quest)
				return true;

			// Otherwise only the first REPEAT_QUEST in the table dictionary's enumeration order is
			// checked. It opens only if nothing has been cleared yet and it is this quest, and the
			// loop stops at that first repeat quest either way.
			foreach (info_quest _ in table_quest.singleton._dic_info.Values)
			{
				if (_.info_quest_type != ZENVOVIA.e_quest_type.REPEAT_QUEST)
					continue;

				if (nClearQuestId == 0 && _.info_id == _info_quest.info_id)
					return true;
				else
					break;
			}

			return false;
		}

		/// <summary>
		/// Unlike the PlayerPrefs checks, this reads server quest info. The first-quest flag opens
		/// the quest at once. Otherwise the quest is open if it has no required quest (0), its
		/// required quest is completed, or its own id is in the open list. A missing quest info
		/// returns false.
		/// </summary>
		private bool is_scenario_quest_opened()
        {
            if (_is_first_quest == true)
                return true;

            FenteRio.quest_info _info = FenteRio.web.singleton._user_info.get_quest_info();
            if (_info == null)
            {
                return false;
            }

            bool result = false;
            if (_info_quest.info_request_quest == 0)
            {
                result = true;
            }

            if (result == false)
            {
                result = _info._completed_idx_list.Contains((uint)_info_quest.info_request_quest);
            }

            if (result == false)
            {
                result = _info._open_idx_list.Contains((uint)_info_quest.info_id);
            }

            return result;
        }

        /// <summary>
        /// Uses the same three tests as is_scenario_quest_opened, without the first-quest flag or
        /// the null check on quest info.
        /// </summary>
        private bool is_repeat_quest_opened()
        {
			FenteRio.quest_info _info = FenteRio.web.singleton._user_info.get_quest_info();


			bool result = false;
            if (_info_quest.info_request_quest == 0)
            {
                result = true;
            }

            if (result == false)
            {
                result = _info._completed_idx_list.Contains((uint)_info_quest.info_request_quest);
            }

            if (result == false)
            {
                result = _info._open_idx_list.Contains((uint)_info_quest.info_id);
            }

            return result;
        }

        /// <summary>
        /// Trial availability, cooldown and entry counts are all delegated to util_trial with this
        /// slot's scene.
        /// </summary>
        private bool is_trial_quest_opened()
        {
            return util_trial.is_opened(_scene_info);
        }

        private bool is_trial_qeust__in_cooltime()
        {
            return util_trial.is_in_cooltime(_scene_info);
        }

        /// <summary>
        /// Returns true when util_trial reports more than zero remaining entries.
        /// </summary>
        private bool is_trial_quest__no_enter_count()
        {
            return 0 < util_trial.get_remain_enter_count(_scene_info);
        }

        /// <summary>
        /// The grade comes from how the quest was completed on the server. A grade below 3 returns
        /// false. For example, grade 2 is rejected even for a repeat quest. Trial, weekly and
        /// episode quests are never eligible.
        /// </summary>
        public bool is_pass_ticket_usable()
        {
            FenteRio.e_quest_end_type complete_quest_end_type = FenteRio.web.singleton._user_info.get_complete_quest_end_type((uint)get_quest_index());
            uint clear_grade = mgr_quest.get_clear_grade_from_quest_end_type(complete_quest_end_type);

            if (clear_grade < 3)
                return false;

            switch (_quest_type)
            {
                case ZENVOVIA.e_quest_type.TRIAL_QUEST:
                case ZENVOVIA.e_quest_type.WEEKLY_QUEST:
                case ZENVOVIA.e_quest_type.EPISODE_QUEST:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Cleared means this quest's own id is in the server's completed list. If the quest info
        /// is null, this writes a Debug.Log message and returns false.
        /// </summary>
        private bool is_scenario_quest_cleared()
        {
            FenteRio.quest_info _info = FenteRio.web.singleton._user_info.get_quest_info();
            if (_info == null)
            {
                Debug.Log("quest info is null");
                return false;
            }

            bool result = false;
   
            if (result == false)
            {
                result = _info._completed_idx_list.Contains((uint)_info_quest.info_id);
            }
            
            return result;
            
        }

        /// <summary>
        /// A quest with no required quest (0) counts as cleared before the completed list is
        /// consulted.
        /// </summary>
        private bool is_repeat_quest_cleared()
        {
            FenteRio.quest_info _info = FenteRio.web.singleton._user_info.get_quest_info();


            bool result = false;
            if (_info_quest.info_request_quest == 0)
            {
                result = true;
            }

            if (result == false)
            {
                result = _info._completed_idx_list.Contains((uint)_info_quest.info_id);
            }

           return result;
        }


        /// <summary>
        /// Reports every slot as affordable and leaves the three ref outputs unchanged.
        /// </summary>
        public bool has_enough_cost(ref string p_lack_cost_type, ref int p_memory_piece_id, ref int p_needed_cost_amount)
        {
			return true;
        }

        /// <summary>
        /// When has_enough_cost fails, this builds a message in mgr_gui's shared StringBuilder,
        /// shows it in an OK box at the depth from get_popup_depth_front(20), and returns false.
        /// The text uses the memory-piece format when the cost type equals
        /// Constant.Logic._cost_type__memory.
        /// </summary>
        public bool has_enough_cost__with_msgbox()
        {
            string lack_cost_type = string.Empty;
            int cost_item_id = 0;
            int cost_amount = 0;
            if (has_enough_cost(ref lack_cost_type, ref cost_item_id, ref cost_amount) == false)
            {
                StringBuilder sb = mgr_gui.singleton.get_string_builder();
                int popup_depth = mgr_gui.singleton.get_popup_depth_front(20);
                string lack_cost_string = string.Empty;

                if (string.Compare(lack_cost_type, Constant.Logic._cost_type__memory) == 0)
                {
                    info_consume_item _z_info_consume_item = table_consume_item.singleton.get_info_consume_item(cost_item_id);
                    if (_z_info_consume_item != null)
                    {
                        lack_cost_string = _z_info_consume_item.get_name();
                        sb.AppendFormat(get_coding_string.common.msg_need_memory_pieces(), lack_cost_type, cost_amount.ToString());
                    }
                }
                else
                {
                    lack_cost_string = mgr_gui.singleton.get_str_costtype(lack_cost_type);
                    sb.AppendFormat(table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.MSG_NEED_COST), lack_cost_string, cost_amount.ToString());
                }


                mgr_gui.singleton.request_message_box(sb.ToString(), e_ui_msg._e_ok, popup_depth);

                return false;
            }
            return true;
        }
    }

	public static void request_dungeon_enter_panel(dungeon_slot_info p_dungeon_slot_info)
    {
    }

	/// <summary>
	/// The quest is looked up again in table_quest by the slot's quest index. When either lookup
	/// fails, the method returns early and all three ref values keep what the caller passed in. The
	/// fields read match those used by get_dungeon_enter_cost.
	/// </summary>
	public static void get_scene_enter_resources(dungeon_slot_info p_dungeon_slot_info, ref int p_number_of_torarium, ref int p_number_of_consume_item, ref int p_consume_item_id)
    {
        int quest_index = p_dungeon_slot_info.get_quest_index();
        info_quest _z_info_quest = table_quest.singleton.find_quest(quest_index);
        if (_z_info_quest == null)
        {
            log_reporter.ReportError(string.Format("There is no info quest in table. id = {0}.", quest_index));
            return;
        }

        FenteRio.quest_info _z_quest_info = FenteRio.web.singleton._user_info.get_quest_info();
        if (_z_quest_info == null)
        {
            log_reporter.ReportError("quest info is null.");
            return;
        }

        // get number of torarium
        p_number_of_torarium = _z_info_quest.info_value;

        // get number of consume item
        p_number_of_consume_item = _z_info_quest.info_mob_count;

        // get consume item id
        p_consume_item_id = _z_info_quest.info_value_consume;
    }
    #endregion

    #region [episode]

    /// <summary>
    /// If the consume item is not in the table, the sprite is left unchanged.
    /// </summary>
    public static void get_memorypiece_sprite_info(int p_consume_item_id, UISprite p_sprite)
    {
        info_consume_item _z_info_consume_item = table_consume_item.singleton.get_info_consume_item(p_consume_item_id);
        if (_z_info_consume_item != null)
        {
            UIAtlas atlas = mgr_gui.singleton.get_ui_atlas(_z_info_consume_item.info_atlas);
            string spriteName = _z_info_consume_item.info_icon;

            p_sprite.atlas = atlas;
            p_sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Compares the memory pieces owned against p_need_count. The item id is the group's
    /// info_value_consume, and an item the user does not own counts as 0.
    /// </summary>
    public static e_episode_group_button_state check_episode_dungeon_state(info_episode_group p_info_episode_group, int p_need_count)
    {
        bool is_episode_in_event = false;

        if (is_episode_in_event == true)
            return e_episode_group_button_state.hide;

        UInt32 memorypiece_quantity = 0;
        FenteRio.st_consume_item _z__st_consume_item = FenteRio.web.singleton._user_info.get_st_consume_item((UInt32)p_info_episode_group.info_value_consume);
        if (_z__st_consume_item != null)
            memorypiece_quantity = (UInt32)_z__st_consume_item._count;

        // Casting the need to long keeps a negative need from wrapping into a huge unsigned value,
        // so a negative need always counts as enough. For example, a need of 5 with 3 owned gives
        // not_enough_memorypiece.
        if ((long)p_need_count <= memorypiece_quantity)
            return e_episode_group_button_state.enough_memorypiece;

        return e_episode_group_button_state.not_enough_memorypiece;

    }

	/// <summary>
	/// An episode group is open only if its id is in the server's open episode list. A missing
	/// quest info logs and returns false.
	/// </summary>
	public static bool is_episode_group_opened(info_episode_group p_info_episode_group)
	{
		FenteRio.quest_info _z_quest_info = FenteRio.web.singleton._user_info.get_quest_info();
		if (_z_quest_info == null)
		{
			log_reporter.ReportError("quest info is null.");
			return false;
		}

		return _z_quest_info._open_episode_list_id_list.Contains((uint)p_info_episode_group.info_id);
	}

	/// <summary>
	/// An episode with no required quest (0) opens without reading server data. Otherwise its
	/// required quest must be in the completed list.
	/// </summary>
	public static bool is_episode_dungeon_opened(info_episode p_info_episode)
	{
		if (p_info_episode.info_request_quest == 0)
		{
			return true;
		}

		FenteRio.quest_info _info = FenteRio.web.singleton._user_info.get_quest_info();
		if (_info == null)
		{
			log_reporter.ReportError("quest info is null.");
			return false;
		}

		return _info._completed_idx_list.Contains((uint)p_info_episode.info_request_quest);
	}
    #endregion

    #region [difficulty]

    /// <summary>
    /// Matches the three difficulty objects held by dungeon_act.
    /// </summary>
    public static int get_number_of_difficulties()
    {
        return 3;
    }

    /// <summary>
    /// Converts an enum value to a zero-based index. An enum whose int value is 1 gives 0, which
    /// get_difficulty_string uses to index its three-entry array.
    /// </summary>
    public static int get_index_from_difficulty(e_dungeon_difficulty p_dungeon_difficulty)
    {
        return (int)p_dungeon_difficulty - 1;
    }

    #endregion

    #region [enter cost]

    /// <summary>
    /// Returns the list of entry costs. It returns null when the quest row or the server quest info
    /// is missing, and an empty list when the quest has neither cost.
    /// </summary>
    public static System.Collections.Generic.List<dungeon_enter_cost> get_dungeon_enter_cost(dungeon_slot_info p_dungeon_slot_info)
    {
        int quest_index = p_dungeon_slot_info.get_quest_index();
        info_quest _z_info_quest = table_quest.singleton.find_quest(quest_index);
        if (_z_info_quest == null)
        {
            log_reporter.ReportError(string.Format("There is no info quest in table. id = {0}.", quest_index));
            return null;
        }

        FenteRio.quest_info _z_quest_info = FenteRio.web.singleton._user_info.get_quest_info();
        if (_z_quest_info == null)
        {
            log_reporter.ReportError("quest info is null.");
            return null;
        }

        List<dungeon_enter_cost> result = new List<dungeon_enter_cost>();
        // The primary cost uses the quest's own cost type and amount, with item id 0.
        if (_z_info_quest.info_value_type != ZENVOVIA.e_cost_type.NONE)
        {
            dungeon_enter_cost dungeon_enter_cost__0 = new dungeon_enter_cost(_z_info_quest.info_value_type, _z_info_quest.info_value, 0);
            result.Add(dungeon_enter_cost__0);
        }

        // A second cost is added for the consume item only when info_mob_count is positive. For
        // example, info_mob_count 2 with info_value_consume 7 adds CONSUME_ITEM × 2 of item 7.
        if (0 < _z_info_quest.info_mob_count)
        {
            dungeon_enter_cost dungeon_enter_cost__1 = new dungeon_enter_cost(ZENVOVIA.e_cost_type.CONSUME_ITEM, _z_info_quest.info_mob_count, _z_info_quest.info_value_consume);
            result.Add(dungeon_enter_cost__1);
        }

        return result;
    }

    #endregion

    /// <summary>
    /// An index outside 0 to 2, from any value other than the three difficulties, throws
    /// IndexOutOfRangeException on the array access.
    /// </summary>
    public static string get_difficulty_string(e_dungeon_difficulty p_difficulty)
    {
        ZENVOVIA.e_coding_string[] coding_string = new ZENVOVIA.e_coding_string[3]
		{
			ZENVOVIA.e_coding_string.EASY_MODE,
			ZENVOVIA.e_coding_string.NORMAL_MODE,
			ZENVOVIA.e_coding_string.HRAD_MODE,
		};
        int index = get_index_from_difficulty(p_difficulty);
        return table_coding_string.singleton.get_coding_string(coding_string[index]);
    }

}
