/// <summary>
/// Groups game-wide limits, table keys, team indexes, saved-preference key strings and server type
/// codes into nested classes by area: Logic, UI, Temp, Model, three list-count holders, Debug,
/// OnWorking and Feature. Members marked const are compiled into each caller, so changing one means
/// rebuilding every project that reads it. The public static fields are shared mutable state: any
/// code can reassign them at run time, and every later reader sees the new value. Nothing here
/// validates a value or ties one entry to another, so related entries have to be kept in step by
/// hand.
/// </summary>
public class Constant
{
	public class Logic
	{
		/// <summary>
		/// Static rather than const, so other code can assign it before it is read.
		/// </summary>
		public static bool _load_data_from_xls = false;

		public const int _max_number_of_outland_difficulties = 6;

		public static int _max_open_local_map = 8;

		public const int _number_of_dungeon_difficulties = 3;

		public const int _max_number_of_max_visible_outland_schedule = 3;

		public static int _max_number_of_team_members = 5;

		public static int _max_grade = 6;

		public const int _max_difficulty = 6;

		public static int _max_number_of_sacrifice_for_growup = 5;

		public static int _max_number_of_sacrifice_for_enchant = 1;

		public static int _max_number_of_dungeon_monster_slot = 5;

		public static int _max_number_of_episode_monster_slot = 5;

		public static int _max_number_of_dungeon_scene_slots_per_act = 10;

		public static int _number_of_defense_points = 7;

		public static int _max_number_of_dungeon_reward_item_slot = 6;

		public static int _max_number_of_avatar_set_slot = 5;

		public static int _max_number_of_enchant_material = 5;

		public static int _max_number_of_evolution_material = 5;

		public const int _max_level_per_avatar_grade = 10;

		public static int _max_enter_count_for_pvp = 5;

		public static int _max_enter_count_for_tpvp = 5;

		public static int _max_skill_point = 10;

		public static int _max_pass_ticket_use_per_once = 10;

		public static float _panel_msg_auto_expire_time = 5f;

		public static float _max_skill_scene_effect_pause_time = 2f;

		public const int _number_of_avatar_portrait_tex_rtt_data = 5;

		public static int _max_dungeon_clear_grade = 3;

		public static int _max_number_of_crusader_opponents = 15;

		public static int _get_server_data_wait_seconds = 5;

		public static int _pvp_quest_index = 800000;

		public static int _rvr_quest_index = 800001;

		public static int _tpvp_quest_index = 800000;

		public static int _quest_index__crusader_1 = 920000;

		public const int _max_hidden_dungeon_request = 5;

		/// <summary>
		/// The five weekday entries are consecutive, 45000 through 45004. Adding a weekday offset
		/// of 0 to 4 to the Monday value gives each of them, so inserting or renumbering one breaks
		/// that spacing.
		/// </summary>
		public const int _event_medium_category__trial__monday = 45000;

		public const int _event_medium_category__trial__tuesday = 45001;

		public const int _event_medium_category__trial__wendsday = 45002;

		public const int _event_medium_category__trial__thursday = 45003;

		public const int _event_medium_category__trial__friday = 45004;

		public static int _lobby_bgm_index = 80000071;

		/// <summary>
		/// The Monday and Tuesday type keys, 1000 and 1001, pair with the medium categories 30000
		/// and 30001 in the same order.
		/// </summary>
		public static int _every_other_day_dungeon_monday_type_info_key = 1000;

		public static int _every_other_day_dungeon_tuesday_type_info_key = 1001;

		public static int _every_other_day_dungeon_monday_type_medium_category = 30000;

		public static int _every_other_day_dungeon_tuesday_type_medium_category = 30001;

		public const string _event_type__outland = "OUTLAND_QUEST";

		/// <summary>
		/// The reference is static and not readonly, and array elements are always writable. Any
		/// caller can therefore replace the array or change one of its five entries, 3000 to 3004.
		/// Indexing with 5 or more throws.
		/// </summary>
		public static int[] _event_key__outland = new int[]
		{
			3000,
			3001,
			3002,
			3003,
			3004
		};

		/// <summary>
		/// These also run in consecutive order, 2000 through 2004, from Monday to Friday.
		/// </summary>
		public const int _event_key__trial__monday = 2000;

		public const int _event_key__trial__tuesday = 2001;

		public const int _event_key__trial__wendsday = 2002;

		public const int _event_key__trial__thursday = 2003;

		public const int _event_key__trial__friday = 2004;

		public const int _max_number_of_personal_siege_defense_point = 4;

		public const int _max_number_of_personal_siege_team = 3;

		public const float _tooltip_press_time = 0.2f;

		public const int CONSTANT_RANKING_LIST_REFRESH_TIMEINTERVAL = 40;

		public static int _pvp_open_player_level = 3;

		public static int _pvp_opponents_defense_team_index__from_st_opponent = 0;

		/// <summary>
		/// Team indexes are grouped by hundreds per mode: 100 for normal dungeon, 300 and 301 for
		/// PVP, 400 for team PVP, 500 and 501 for crusader, 600 and 601 for personal siege, and 700
		/// for personal siege defense. A new index must not collide with an existing one.
		/// </summary>
		public static int _team_index__normal_dungeon = 100;

		public static int _team_index__pvp_defense_team = 300;

		public static int _team_index__pvp_attack_team = 301;

		public static int _team_index__team_pvp_defense_team = 400;

		public static int _team_index__crusader_my_team = 500;

		public static int _team_index__crusader_enemy_team = 501;

		public static int _team_index__personal_siege_my_team = 600;

		public static int _team_index__personal_siege_enemy_team = 601;

		public static int _team_index__personal_siege_defense_team = 700;

		/// <summary>
		/// This is an offset, not an index of its own. It is the only entry in this group that is
		/// not a hundreds-based number.
		/// </summary>
		public static int _team_index__personal_siege_defense_team__mine_offset = 10;

		public static int _pass_ticket_consume_id = 100;

		public static int _team_pvp__max_number_of_defense_team = 3;

		/// <summary>
		/// These strings are storage keys. Renaming one means values saved under the old string are
		/// no longer found under the new one.
		/// </summary>
		public static string _prefkey__avatar_sort_by = "avatar_sort_by";

		public static string _prefkey__avatar_sort_order = "avatar_sort_order";

		public static string _prefkey__avatar_sort__grouping = "avatar_sort_grouping";

		public static string _prefkey__avatar_list_type = "avatar_list_type";

		public static string _prefkey__avatar_bottom_list_type = "avatar_bottom_list_type";

		public static string _prefkey__avatar_filter_battle_type = "avatar_filter_battle_type";

		/// <summary>
		/// The PVP refresh moment is split across six keys, one for each date and time part. A
		/// reader gets a consistent moment only if all six were written together.
		/// </summary>
		public static string _prefkey__pvp_refresh_year = "pvp_refresh_year";

		public static string _prefkey__pvp_refresh_month = "pvp_refresh_month";

		public static string _prefkey__pvp_refresh_day = "pvp_refresh_day";

		public static string _prefkey__pvp_refresh_hour = "pvp_refresh_hour";

		public static string _prefkey__pvp_refresh_minute = "pvp_refresh_minute";

		public static string _prefkey__pvp_refresh_second = "pvp_refresh_second";

		/// <summary>
		/// Each prefix ends in an underscore and is not a complete key on its own.
		/// </summary>
		public static string _prefkey__team_pvp_defense_team_prefix = "TeamPVPDefenseTeamSlot_";

		public static string _prefkey__team_pvp_offense_team_prefix = "TeamPVPOffenseTeamSlot_";

		public static string _prefkey__crusader_offense_team_prefix = "CrusaderOffenseTeamSlot_";

		public static string _prefkey__training_1_team_prefix = "Training_1_TeamSlot_";

		public static string _prefkey__training_2_team_prefix = "Training_2_TeamSlot_";

		public static string _prefkey__training_3_team_prefix = "Training_3_TeamSlot_";

		public static string _prefkey__training_4_team_prefix = "Training_4_TeamSlot_";

		public static string _prefkey__training_5_team_prefix = "Training_5_TeamSlot_";

		public static string _prefkey__timecrack_1_team_prefix = "TimeCrack_1_TeamSlot_";

		public static string _prefkey__timecrack_2_team_prefix = "TimeCrack_2_TeamSlot_";

		public static string _prefkey__pvp_team_prefix = "PVPTeamSlot_";

		public static string _prefkey__pvp_offense_team_prefix = "PVP_Offense_TeamSlot_";

		public static string _prefkey__normal_team_prefix = "NormalTeamSlot_";

		public static string _prefkey__have_sent_team_pvp_team_power = "have_sent_team_pvp_team_power";

		public static string _prefkey__outland_difficulty = "prefkey_outland_difficulty";

		/// <summary>
		/// The cost and shop type codes are upper case. Ordinary C# string equality is case
		/// sensitive, so "cash" would not match.
		/// </summary>
		public static string _cost_type__cash = "CASH";

		public static string _cost_type__coin = "COIN";

		public static string _cost_type__stamina = "STAMINA";

		public static string _cost_type__memory = "MEMORY";

		public static string _shop_type__pvp = "PVP";

		public static string _shop_type__tpvp = "TPVP";

		public static string _invasion_mine_type__gold = "gold";

		/// <summary>
		/// Spot sizes are single upper-case letters S, M and L. The mine type above is lower case,
		/// "gold".
		/// </summary>
		public static string _invasion_spot_type__small = "S";

		public static string _invasion_spot_type__medium = "M";

		public static string _invasion_spot_type__large = "L";
	}

	public class UI
	{
		public const int _on_bg_object_depth = 10;

		public static float _portrait_rotation_factor = 10f;

		/// <summary>
		/// Static like most UI values, so it can be changed at run time.
		/// </summary>
		public static int _popup_depth_offset = 17;

		/// <summary>
		/// The slot widths shrink from type 1 to type 4: 126, 96, 86, 72.
		/// </summary>
		public static int _slot_type_1_width = 126;

		public static int _slot_type_2_width = 96;

		public static int _slot_type_3_width = 86;

		public static int _slot_type_4_width = 72;
	}

	public class Temp
	{
		public const int _max_hidden_request = 3;
	}

	public class Model
	{
		public static int _number_of_LOD = 3;
	}

	/// <summary>
	/// This class and the next two each declare a field named _number_of_count, so callers must
	/// qualify it with the class name, for example BuffList._number_of_count.
	/// </summary>
	public class BuffList
	{
		public static int _number_of_count = 5;
	}

	public class SkillCollisionList
	{
		public static int _number_of_count = 2;
	}

	public class SetSkillList
	{
		public static int _number_of_count = 4;
	}

	/// <summary>
	/// The Debug, OnWorking and Feature switches are static bools that any code can toggle at run
	/// time.
	/// </summary>
	public class Debug
	{
		public static bool _check_levelup_result = true;
	}

	public class OnWorking
	{
		public static bool _scene_skill_effect = true;
	}

	public class Feature
	{
		public static bool _off_skill_camera = true;
	}
}
