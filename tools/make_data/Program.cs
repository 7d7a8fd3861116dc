// Writes the data files that the launch and the arrow battle read (Resources/data_base/*.bytes,
// Resources/game_data/*.bytes): a few rows a table, consistent with each other, written by each
// table's own save_data, or, where a table keeps its rows in private fields (common, enemy), by the
// records' own write_file in the layout the table's save_data writes.
// usage, from the repository root:  dotnet run --project tools/make_data [-- <Resources folder>]
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using ZENVOVIA;

static class Program
{
	// ids the tables share
	const int HERO = 100001;			// the hero's avatar (mgr_obj._hero_index)
	const int LV_WEIGHT = 1;			// info_avatar_level row of the hero and its skills
	const int SKILL_NORMAL = 101;		// plain arrow (e_arrow_weapon.NORMAL)
	const int SKILL_FIRE = 102;
	const int SKILL_ICE = 103;			// a second skill to buy and equip
	const int SKILL_RES_NORMAL = 1001;
	const int SKILL_RES_FIRE = 1002;
	const int SKILL_RES_ICE = 1003;
	const int BUFF_ATK = 1;
	const int BUFF_STRING_ATK = 70001;
	const int ITEM_BOW = 300001;		// the hero's weapon and weapon set
	const int ENEMY_1 = 1;
	const int ENEMY_2 = 2;
	const int ENEMY_GROUP = 1;
	const int ENEMY_PACKAGE = 1;
	const int SCENE_LOBBY = 120011;		// mgr_loader._base_scene
	const int SCENE_STAGE = 130001;
	const int SCENE_ROOM = 1;			// the rooms' zone code (ui_panel_create_room, net_zone_list_rep)
	const int QUEST_1 = 200001;			// stage 1, where mgr_storage starts
	const int QUEST_2 = 200002;			// stage 2, opened by stage 1
	const int RES_ATLAS = 1;			// info_resource rows
	const int RES_ITEM_BOW = 2;
	const int RES_QUEST = 3;
	const int RES_DGS_QUEST_1 = 101;	// the launch part's info_resource rows
	const int RES_DGS_UI_QUEST_1 = 102;
	const int DGS_QUEST_1 = QUEST_1;	// quest 200001's dialog (table_dgs)
	const int MISSION_DAILY = 1;		// table_achieve
	const int REWARD_1 = 1;				// table_reward: normal reward, its package and group
	const int GACHA_1 = 1;				// table_gachapon: the gacha, its package and item group
	const int OUTLAND_1 = 1;
	const int TRIAL_1 = 1;
	const int WEEKLY_1 = 1;
	const int HIDDEN_1 = 1;
	const int TIP_ROOM = 1;
	const int RES_CONTAINER = 41000001;	// the avatars' container prefab (the hero's obj_container)

	// string table keys: the launch's own (2020, 2066, 2068, 60000070) and the rows' names
	const int STR_HERO = 10001;
	const int STR_HERO_DESC = 10101;
	const int STR_SKILL_NORMAL = 20001;
	const int STR_SKILL_FIRE = 20002;
	const int STR_SKILL_ICE = 20003;
	const int STR_ITEM_BOW = 30001;
	const int STR_ENEMY = 40001;
	const int STR_SCENE_LOBBY = 50001;
	const int STR_SCENE_STAGE = 50002;
	const int STR_SCENE_ROOM = 50005;
	const int STR_BUFF_ATK = 60001;
	const int STR_RESULT_CLEAR = 80001;
	const int STR_RESULT_FAIL = 80002;
	const int STR_QUIT = 2223;			// key name msg_process_quit (mgr_gui.ok_quit_process)
	const int STR_MISSION = 90001;
	const int STR_TRIAL = 50003;
	const int STR_WEEKLY = 50004;

	static string s_root;

	static int Main(string[] p_args)
	{
		s_root = Path.GetFullPath(0 < p_args.Length ? p_args[0] : "Resources");

		write_strings();
		write_banned_words();
		write_coding_strings();
		write_resources();
		write_shop_products();
		write_items();
		write_scenes();
		write_buffs();
		write_skill_res();
		write_skills();
		write_avatars();
		write_common();
		write_enemies();
		write_quests();
		write_quest_forms();
		write_preload();
		write_players();
		write_buff_strings();
		write_skill_prices();
		write_str_results();
		write_dgs();
		write_achieve();
		write_reward();
		write_gachapon();
		write_outland();
		write_dungeons();
		write_tips();

		Console.WriteLine("data files written to " + s_root);
		return 0;
	}

	/// <summary>
	/// The path of one data file. An older file is removed first: some save_data open theirs
	/// without truncating it.
	/// </summary>
	static string file(string p_name)
	{
		string path = Path.Combine(s_root, p_name + ".bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.Delete(path);
		return path;
	}

	static T table<T>() where T : MonoBehaviour
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static buff_target target(int p_buff, e_target p_target, e_buff_push p_push)
	{
		buff_target t = new buff_target();
		t._buff = p_buff;
		t._e_target = p_target;
		t._e_push = p_push;
		return t;
	}

	// ---- data_base ----

	/// <summary>
	/// One placeholder text in every language column.
	/// </summary>
	static string_info str(int p_index, string p_text, string p_name = "")
	{
		string_info info = new string_info();
		info._index = p_index;
		info._control_name = p_name;
		info._ko_text = info._en_text = info._jp_text = info._ch_text = info._idn_text = info._th_text
			= info._french_text = info._ita_text = info._dut_text = info._spa_text = info._por_text
			= info._rus_text = info._tuk_text = info._vnm_text = info._ch_tr_text = p_text;
		return info;
	}

	static void write_strings()
	{
		table_string t = table<table_string>();
		foreach (string_info info in new string_info[] {
			str(2020, "Quit?"),
			str(2066, "Loading tables"),
			str(2068, "Checking patch"),
			str(60000070, "Leave the battle?"),
			str(STR_HERO, "Hero"),
			str(STR_HERO_DESC, "A fire archer"),
			str(STR_SKILL_NORMAL, "Arrow"),
			str(STR_SKILL_NORMAL + 100, "Arrow skill"),
			str(STR_SKILL_FIRE, "Fire arrow"),
			str(STR_SKILL_FIRE + 100, "Fire arrow skill"),
			str(STR_SKILL_ICE, "Ice arrow"),
			str(STR_SKILL_ICE + 100, "Ice arrow skill"),
			str(STR_ITEM_BOW, "Bow"),
			str(STR_ENEMY, "Enemy"),
			str(STR_SCENE_LOBBY, "Lobby"),
			str(STR_SCENE_STAGE, "Stage 1"),
			str(STR_SCENE_ROOM, "Arena"),
			str(STR_BUFF_ATK, "Attack up"),
			str(STR_RESULT_CLEAR, "Stage clear"),
			str(STR_RESULT_FAIL, "Stage failed"),
			str(STR_MISSION, "Clear a stage"),
			str(STR_TRIAL, "Trial dungeon"),
			str(STR_WEEKLY, "Weekly dungeon"),
			// the Lidgren nickname refusals (mgr_msg_process.net_nicname_register_rep, ui_panel_nicname.send_nicname)
			str(2075, "Name taken"),
			str(2081, "Name not allowed"),
			str(2084, "No spaces in a name"),
			str(2107, "Name must be 4 to 18 letters"),
			// the boxes mgr_gui.show_msg_by_string_index opens by key name
			str(2001, "Play as a guest?", "msg_explain_guest_login"),
			str(2002, "Connecting to the server", "msg_connect_server"),
			str(2003, "Logged in elsewhere", "msg_duplicate_access"),
			str(2004, "Login refused", "msg_fail_autho"),
			str(2005, "Server change failed", "msg_fail_change_gs"),
			str(2006, "Changing channel", "msg_change_channel"),
			// the password box of a locked room's row (ui_list_pvp)
			str(2007, "Password?", "msg_input_pw"),
			// the labels and boxes src/ reads by a literal id or key name: the title's server change and the
			// server lists (a range {0}-{1}), the web connect panel, the nickname panel, the notice's caption
			str(1009, "Change server"),
			str(1016, "Servers {0}-{1}"),
			str(1017, "Servers {0}-{1}"),
			str(2096, "Recommended servers"),
			str(2069, "Connecting to the game server"),
			str(2072, "Enter a nickname"),
			str(2073, "Nickname"),
			str(2074, "Create"),
			str(2101, "Notice"),
			// the message box's captions (ui_panel_msg): OK, Cancel, the ok-cancel/yes-no and the ok box's titles
			str(60000022, "OK"),
			str(60000023, "Cancel"),
			str(2078, "Confirm"),
			str(2079, "Notice"),
			// the web errors' boxes (web.on_packet_error, web.on_login_result, the network error box)
			str(2011, "Service under maintenance"),
			str(2014, "Skill does not fit the avatar"),
			str(2015, "Please update the app"),
			str(2016, "Account blocked"),
			str(2017, "Account changed by a GM"),
			str(2018, "Logged in on another device: "),
			str(2019, "Reconnect failed: "),
			str(2021, "No gold exchanges left"),
			str(2022, "No VIP charges left"),
			str(2023, "Not enough gold"),
			str(2024, "Not enough cash"),
			str(2025, "Not enough stamina"),
			str(2026, "Not enough energy"),
			str(2027, "Not enough honor"),
			str(2028, "Not enough ITC"),
			str(2029, "Not enough PTC"),
			str(2030, "Not enough FITC"),
			str(2031, "No event tries left"),
			str(2032, "Not enough SP"),
			str(2034, "Event cooling down"),
			str(2035, "Already at max level"),
			str(2036, "Not enough items"),
			str(2037, "Avatar is locked"),
			str(2038, "Not enough souls"),
			str(2039, "Enchant step too low"),
			str(2040, "Level too low"),
			str(2041, "Stage not cleared"),
			str(2042, "Pass ticket not used"),
			str(2043, "Pass ticket not used"),
			str(2044, "VIP skill points left"),
			str(2045, "Player level too low"),
			str(2046, "Receipt not valid"),
			str(2047, "Receipt for another product"),
			str(2048, "Receipt already used"),
			str(2049, "Receipt check failed"),
			str(2050, "Already purchased"),
			str(2051, "Receipt busy, try later"),
			str(2076, "Account blocked"),
			str(2077, "Please contact support"),
			str(2108, "Network error"),
			str(2109, "Not enough {0}"),
			// the reward panels (ui_panel_reward_select, _type_a, _type_b)
			str(60000008, "Coins"),
			str(60000011, "No selection"),
			str(60000019, "Selection"),
			str(60000020, "Quest complete"),
			str(60000021, "Cash to score"),
			// the option panels (ui_option_graphic, ui_option_sound): headings, presets, toggles
			str(60000032, "Graphics"),
			str(60000033, "Effects"),
			str(60000034, "Screen effects"),
			str(60000035, "Damage numbers"),
			str(60000036, "HP bars"),
			str(60000037, "Buff icons"),
			str(60000038, "On"),
			str(60000039, "Off"),
			str(60000040, "Show"),
			str(60000041, "Hide"),
			str(60000042, "High"),
			str(60000043, "Medium"),
			str(60000044, "Low"),
			str(60000045, "Music"),
			str(60000046, "Sound effects"),
			str(60000047, "Voices"),
			// the battle's colours: a critical hit's damage, a heal's number (mgr_formula, obj_stat)
			str(60000064, mgr_gui.RED_COLOR),
			str(60000066, mgr_gui.GREEN_COLOR),
			// the reconnect and payment boxes (mgr_gui), the reconnect text's colour
			str(2008, "Connection lost. Reconnect?", "msg_reconnect_server"),
			str(2009, "Payment cancelled", "msg_cancel_payment"),
			str(2010, "Payment failed", "msg_fail_payment"),
			str(2201, mgr_gui.BLUE_COLOR, "txt_color_blue"),
			// the rooms' screens (ui_panel_multi_list, ui_list_pvp, ui_panel_create_room, ui_panel_room, ui_btn_team,
			// ui_panel_sel_turn, ui_panel_wait)
			str(2202, "All rooms", "txt_all_view"),
			str(2203, "Create room", "txt_room_make"),
			str(2204, "Back", "txt_back"),
			str(2205, "Next", "txt_next"),
			str(2206, "Solo battle", "txt_individual_battle"),
			str(2207, "Team battle", "txt_team_battle"),
			str(2208, "Capture the flag", "txt_take_away_flag"),
			str(2209, "Death match", "txt_death_match"),
			str(2210, "Time attack", "txt_time_attack"),
			str(2211, "Password", "txt_pw"),
			str(2212, "Room name", "txt_room_name"),
			str(2213, "Room settings", "txt_multi_room_setting"),
			str(2214, "Room title", "txt_multi_room_name"),
			str(2215, "Party size", "txt_party_num"),
			str(2216, "OK", "txt_ok"),
			str(2217, " players", "txt_people_num"),
			str(2218, "Start", "txt_start_game"),
			str(2219, "Starting", "txt_processing"),
			str(2220, "Lv ", "txt_level"),
			str(2221, "Pick a turn", "txt_sel_turn"),
			str(2222, "Waiting for players", "txt_wait_player"),
		})
		{
			t._dic_info.Add(info._index, info);
		}

		// a row looked up by key name, with its own text in Korean and Traditional Chinese
		string_info quit = str(STR_QUIT, "Quitting");
		quit._control_name = "msg_process_quit";
		quit._ko_text = "종료 중";
		quit._ch_tr_text = "結束中";
		t._dic_info.Add(quit._index, quit);
		t.save_data(file("data_base/info_str_base"));
	}

	static void write_banned_words()
	{
		foreach (string lang in new string[] { "kr", "us", "jp", "ch", "id" })
		{
			table_banned_word t = table<table_banned_word>();
			t._dic_info.Add(1, new data_banned_word { info_id = 1, info_type = e_banned_word._nick, info_word = "admin" });
			t._dic_info.Add(2, new data_banned_word { info_id = 2, info_type = e_banned_word._chat, info_word = "spam" });
			t.save_data(file("data_base/banned_word_" + lang));
		}
	}

	// ---- game_data ----

	/// <summary>
	/// Every e_coding_string (its values are all distinct), keyed by the enum name; the name itself is the
	/// placeholder text in every language column, a colour's the NGUI colour code mgr_gui names alike.
	/// </summary>
	static void write_coding_strings()
	{
		table_coding_string t = table<table_coding_string>();
		foreach (e_coding_string key in Enum.GetValues(typeof(e_coding_string)))
		{
			coding_string_info info = new coding_string_info();
			info._key = key;
			// a colour (RED_COLOR ... OLIVE_COLOR) is mgr_gui's static field of its name
			FieldInfo colour = typeof(mgr_gui).GetField(key.ToString());
			info._ko_text = info._en_text = info._jp_text = info._ch_text = info._idn_text = info._th_text
				= info._french_text = info._ita_text = info._dut_text = info._spa_text = info._por_text
				= info._rus_text = info._tuk_text = info._vnm_text = info._ch_tr_text
				= null != colour ? (string)colour.GetValue(null) : key.ToString();
			t._dic_info.Add(key, info);
		}
		// the language panel's title, with its own text in Korean: a language change shows on it
		t._dic_info[e_coding_string.TEXT_CHANGE_LANGUAGE]._ko_text = "게임언어 변경";
		t.save_data(file("game_data/info_coding_string"));
	}

	static void write_resources()
	{
		table_resource t = table<table_resource>();
		t._dic_info.Add(RES_ATLAS, new data_resource { _index = RES_ATLAS, _bundle_name = "ui", _name = "atlas/atlas_common" });
		t._dic_info.Add(RES_ITEM_BOW, new data_resource { _index = RES_ITEM_BOW, _bundle_name = "prefabs", _name = "item/item_bow" });
		t._dic_info.Add(RES_QUEST, new data_resource { _index = RES_QUEST, _bundle_name = "prefabs", _name = "quest/qt_stage" });

		// the launch part's rows: the checker prefab of quest 200001's dialog (no placeholder: not on the launch's way)
		t._dic_info.Add(RES_DGS_QUEST_1, new data_resource { _index = RES_DGS_QUEST_1, _bundle_name = "prefabs", _name = "dgs/dgs_200001" });
		// and the panel it opens (placeholder prefabs/ui/quest/panel_qt_dialog)
		t._dic_info.Add(RES_DGS_UI_QUEST_1, new data_resource { _index = RES_DGS_UI_QUEST_1, _bundle_name = "ui", _name = "prefabs/ui/quest/panel_qt_dialog" });
		// the arrow game's prefabs: the common UI's (one row per mgr_res.e_cmn id, named after it),
		// the avatars' container and the battle's result panel (mgr_gui.request_game_result)
		foreach (mgr_res.e_cmn cmn in Enum.GetValues(typeof(mgr_res.e_cmn)))
		{
			t._dic_info.Add((int)cmn, new data_resource { _index = (int)cmn, _bundle_name = "ui", _name = "res_ui_base/hud/" + cmn });
		}
		t._dic_info.Add(RES_CONTAINER, new data_resource { _index = RES_CONTAINER, _bundle_name = "prefabs", _name = "char/obj_container" });
		t._dic_info.Add(43000023, new data_resource { _index = 43000023, _bundle_name = "ui", _name = "res_ui_base/panel/panel_result" });
		t.save_data(file("game_data/info_resource"));
	}

	static info_shop shop(int p_id, string p_category, string p_cost_type, int p_cost, string p_iap_id, string p_charge_type, int p_charge)
	{
		info_shop info = new info_shop();
		info.info_id = p_id;
		info.info_category = p_category;
		info.info_cost_type = p_cost_type;
		info.info_cost = p_cost;
		info.info_market_type = string.IsNullOrEmpty(p_iap_id) ? (e_market_type)0 : e_market_type.GOOGLE;
		info.info_iap_id = p_iap_id;
		info.info_inapp_price = string.IsNullOrEmpty(p_iap_id) ? 0 : p_cost;
		info.info_open = string.Empty;
		info.info_ad = "OFF";
		info.info_charge_type = p_charge_type;
		info.info_charge = p_charge;
		return info;
	}

	static void write_shop_products()
	{
		table_shop_product t = table<table_shop_product>();
		foreach (info_shop info in new info_shop[] {
			shop(1, "CASH", "CASH", 1, "cash_100", "CASH", 100),
			shop(2, "GOLD_CHARGE", "CASH", 10, string.Empty, "GOLD", 1000),
			shop(3, "STAMINA_CHARGE", "CASH", 5, string.Empty, "STAMINA", 10),
		})
		{
			t._dic_info.Add(info.info_id, info);
		}
		t.save_data(file("game_data/info_shop_product"));
	}

	static void write_items()
	{
		table_item t = table<table_item>();

		info_item bow = new info_item();
		bow.info_id = ITEM_BOW;
		bow.info_name_id = STR_ITEM_BOW;
		bow.info_type = e_weapon.BOW;
		bow.info_class = e_class.GUNNER;
		bow.info_equipment = e_item_equip.WEAPON;
		bow.info_grade = 1;
		bow.info_rare = e_weapon_rare.BASIC;
		bow.info_element = e_elem.FIRE;
		bow.info_release = e_collection_type.OPEN;
		bow.info_weight_en_id = 1;
		bow.info_max_enchant = 5;
		bow.info_res = RES_ITEM_BOW;
		bow.info_atlas = RES_ATLAS;
		bow.info_icon = "icon_bow";
		bow.info_ATK = 10;
		bow.info_hit_rate = 5;
		bow._lst_target.Add(target(BUFF_ATK, e_target.PLAYER, e_buff_push.PASSIVE));
		t._dic_item.Add(bow.info_id, bow);

		info_weapon_set_buff set = new info_weapon_set_buff();
		set.info_id = ITEM_BOW;
		set._lst_target.Add(target(BUFF_ATK, e_target.PARTY, e_buff_push.STAGE_BEGIN));
		t._dic_set.Add(set.info_id, set);

		info_weapon_enchant enchant = new info_weapon_enchant();
		enchant.info_weight_en_id = 1;
		enchant.info_base_grade = 1;
		enchant.info_current_enchant_step = 0;
		enchant.info_ATK = 0.1f;
		enchant.info_cost_type = "COIN";
		enchant.info_cost = 100;
		t._dic_enchant.Add(enchant.get_key(), enchant);

		info_weapon_enchant_prob prob = new info_weapon_enchant_prob();
		prob.info_base_grade = 1;
		prob.info_consume_grade = 1;
		prob.info_prob = 1000;
		t._dic_enchant_prob.Add(prob.get_key(), prob);

		info_weapon_evolution evolution = new info_weapon_evolution();
		evolution.info_id = ITEM_BOW;
		evolution.info_cost_type = "COIN";
		evolution.info_cost = 1000;
		t._dic_evolution.Add(evolution.get_key(), evolution);

		t.save_item(file("game_data/info_item"));
	}

	static scene_info scene(int p_id, e_scene_type p_type, string p_sc_name, int p_name, int p_quest)
	{
		scene_info info = new scene_info();
		info.info_id = p_id;
		info.info_type = p_type;
		info.info_sc_name = p_sc_name;
		info.info_name = p_name;
		info.info_quest_id = p_quest;
		info.info_large_category = e_quest_type.SCENARIO_QUEST;
		info.info_elem = e_elem.FIRE;
		return info;
	}

	/// <summary>
	/// The lobby scene the code names, the arrow battle's stage and the rooms' arena; their root
	/// objects carry the scene's name. No drop lists.
	/// </summary>
	static void write_scenes()
	{
		table_scene t = table<table_scene>();
		t._dic_info.Add(SCENE_LOBBY, scene(SCENE_LOBBY, e_scene_type._e_gui, "Lobby01-3", STR_SCENE_LOBBY, -1));
		t._dic_info.Add(SCENE_STAGE, scene(SCENE_STAGE, e_scene_type._e_map, "stage_01", STR_SCENE_STAGE, QUEST_1));
		t._dic_info.Add(SCENE_ROOM, scene(SCENE_ROOM, e_scene_type._e_map, "arena_01", STR_SCENE_ROOM, -1));
		t.save_data(file("game_data/info_scene"));
	}

	static void write_buffs()
	{
		table_buff t = table<table_buff>();
		info_buff buff = new info_buff();
		buff.info_id = BUFF_ATK;
		buff.info_name_id = STR_BUFF_ATK;
		buff.info_desc_id = BUFF_STRING_ATK;
		buff.info_key = e_buff.GD_ATK;
		buff.info_type = e_buff_type.BUFF;
		buff.info_sign = e_buff_sign.POINT;
		buff.info_durable_type = e_buff_durable.UNLIMITED;
		buff.info_value_a = 10;
		buff.info_value_a_lvup = 2;
		buff.info_probability = 1000;
		t._dic_buff.Add(buff.info_id, buff);
		t.save_data(file("game_data/info_buff"));
	}

	static void write_skill_res()
	{
		table_skill_res t = table<table_skill_res>();
		foreach (int id in new int[] { SKILL_RES_NORMAL, SKILL_RES_FIRE, SKILL_RES_ICE })
		{
			info_skill_res res = new info_skill_res();
			res.info_id = id;
			res.info_skilltype = ZENVOVIA.e_skill_type.TARGET;
			t._dic_info.Add(id, res);
		}
		t.save_data(file("game_data/info_skill_res"));
	}

	static info_skill skill(int p_id, int p_name, e_arrow_weapon p_arrow, int p_attack, int p_re_hp, int p_res, float p_cool)
	{
		info_skill info = new info_skill();
		info.info_id = p_id;
		info.info_weight_lv_id = LV_WEIGHT;
		info.info_name_id = p_name;
		info.info_desc_id = p_name + 100;
		info.info_level = 1;
		info.info_max_level = 10;
		info.info_arrow_weapon_type = p_arrow;
		info.info_attack_power = p_attack;
		info.info_re_hp = p_re_hp;
		info.info_max_range = 10;
		info.info_need_arrow = 1;
		info.info_res = p_res;
		info.info_atlas = RES_ATLAS;
		info.info_icon = "icon_skill_" + p_id;
		info.info_initial_cool_time = p_cool;
		return info;
	}

	static void write_skills()
	{
		table_skill t = table<table_skill>();
		t._dic_skill.Add(SKILL_NORMAL, skill(SKILL_NORMAL, STR_SKILL_NORMAL, e_arrow_weapon.NORMAL, 100, 100, SKILL_RES_NORMAL, 0));
		t._dic_skill.Add(SKILL_FIRE, skill(SKILL_FIRE, STR_SKILL_FIRE, e_arrow_weapon.FIRE, 150, 50, SKILL_RES_FIRE, 5));
		t._dic_skill.Add(SKILL_ICE, skill(SKILL_ICE, STR_SKILL_ICE, e_arrow_weapon.ICESHOT, 120, 70, SKILL_RES_ICE, 5));
		// the bought skills' cash prices (ui_unit_skill.on_buy)
		t._dic_skill[SKILL_FIRE].info_cost = 30;
		t._dic_skill[SKILL_ICE].info_cost = 40;
		t.save_data(file("game_data/info_skill"));
	}

	/// <summary>
	/// The hero, its level weights, its enchant row (no bonus) and a few exp steps; no element
	/// effects, evolutions or sets.
	/// </summary>
	static void write_avatars()
	{
		table_avatar t = table<table_avatar>();

		info_avatar hero = new info_avatar();
		hero.info_id = HERO;
		hero.info_index = 1;
		hero.info_grade = 1;
		hero.info_name_id = STR_HERO;
		hero.info_desc_id = STR_HERO_DESC;
		hero.info_max_level = 10;
		hero.info_class = e_class.GUNNER;
		hero.info_element = e_elem.FIRE;
		hero.info_set_group_id = 1;
		hero.info_base_skill = SKILL_NORMAL;
		hero.info_active_skill = SKILL_FIRE;
		hero._lst_skill.Add(SKILL_NORMAL);
		hero._lst_skill.Add(SKILL_FIRE);
		hero.info_ATK = 100;
		hero.info_HP = 1000;
		hero.info_cost = 100;	// a level-up costs info_cost * (level + 1) coins
		hero.info_res_container = RES_CONTAINER;
		hero.info_hit_rate = 900;
		hero.info_weight_lv_id = LV_WEIGHT;
		hero.info_weight_en_id = 1;
		hero.info_weapon_type = e_weapon.BOW;
		hero.info_weapon = ITEM_BOW;
		hero.info_weapon_set = ITEM_BOW;
		hero.info_release = e_collection_type.OPEN;
		hero.info_atlas = RES_ATLAS;
		hero.info_icon = "icon_hero";
		t._dic_info.Add(hero.info_id, hero);

		info_avatar_level level = new info_avatar_level();
		level.info_id = LV_WEIGHT;
		level.info_ATK = 0.1f;
		level.info_HP = 0.1f;
		t._dic_level.Add(level.info_id, level);

		info_avatar_enchant enchant = new info_avatar_enchant();
		enchant.info_id = hero.info_weight_en_id;
		t._dic_enchant.Add(enchant.info_id, enchant);

		for (int lv = 1; lv <= 3; ++lv)
		{
			info_avatar_exp exp = new info_avatar_exp();
			exp.info_id = lv;
			exp.info_level = lv;
			exp.info_exp = (lv - 1) * 100;
			t._avatar_exp_list__level.Add(exp);
		}

		t.save_data(file("game_data/info_avatar"));
	}

	/// <summary>
	/// table_common's layout: every e_constant (0 but the level weight the hit formulas divide by
	/// and the boss size multiplier, 1), then one element, class and frame atlas.
	/// </summary>
	static void write_common()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Open(file("game_data/info_common"), FileMode.Create)))
		{
			int count = Enum.GetValues(typeof(e_constant)).Length;
			writer.Write(count);
			for (int i = 0; i < count; ++i)
			{
				writer.Write(i == (int)e_constant.CONSTANT_CALC_HIT_RATE_LEVEL_WEIGHT ? 100.0 : i == (int)e_constant.CONSTANT_ENEMY_BOSS_SIZE_WEIGHT ? 1.0 : 0.0);
			}

			writer.Write(1);
			new info_element_atlas { info_elem = e_elem.FIRE, info_atlas = RES_ATLAS, info_icon = "icon_elem_fire" }.write_file(writer);
			writer.Write(1);
			new info_avatar_class_atlas { info_class = e_class.GUNNER, info_atlas = RES_ATLAS, info_icon = "icon_class_gunner" }.write_file(writer);
			writer.Write(1);
			new info_consume_item_frame_atlas { info_grade = e_consume_item_grade.NORMAL, info_atlas = RES_ATLAS, info_icon = "frame_normal" }.write_file(writer);
		}
	}

	static info_enemy enemy(int p_id, int p_hp, int p_damage, int p_gold)
	{
		info_enemy info = new info_enemy();
		info.info_id = p_id;
		info.info_name_id = STR_ENEMY;
		info.info_max_hp = p_hp;
		info.info_demage = p_damage;
		info.info_grade = 1;
		info.info_reward_gold = p_gold;
		info.info_res_name = "enemy_0" + p_id;
		return info;
	}

	static info_enemy_package package_row(int p_id, int p_enemy, int p_prob)
	{
		info_enemy_package info = new info_enemy_package();
		info.info_id = p_id;
		info.info_group_id = ENEMY_GROUP;
		info.info_enemy_id = p_enemy;
		info.info_prob = p_prob;
		return info;
	}

	/// <summary>
	/// table_enemy's layout: enemies, groups, then the package blocks (key, count, rows). The one
	/// package spawns enemy 1 six times in ten and enemy 2 otherwise.
	/// </summary>
	static void write_enemies()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Open(file("game_data/info_enemy"), FileMode.Create)))
		{
			writer.Write(2);
			enemy(ENEMY_1, 100, 10, 10).write_file(writer);
			enemy(ENEMY_2, 200, 20, 20).write_file(writer);

			writer.Write(1);
			new info_enemy_group { info_id = ENEMY_GROUP, info_enemy = new int[] { ENEMY_1, ENEMY_2 } }.write_file(writer);

			writer.Write(1);
			writer.Write(ENEMY_PACKAGE);
			writer.Write(2);
			package_row(1, ENEMY_1, 600000).write_file(writer);
			package_row(2, ENEMY_2, 1000000).write_file(writer);
		}
	}

	static info_quest quest(int p_id, int p_stage, int p_request, int p_open, int p_mob_count)
	{
		info_quest info = new info_quest();
		info.info_id = p_id;
		info.info_quest_type = e_quest_type.SCENARIO_QUEST;
		info.info_quest_group = 1;
		info.info_stage_num = p_stage;
		info.info_gameplay_type = e_gameplay_type.NORMAL;
		info.info_scene_id = SCENE_STAGE;
		info.info_quest_form_idx = p_id;
		info.info_res = RES_QUEST;
		info.info_request_quest = p_request;
		info.info_open_quest = p_open;
		info.info_next_quest = p_open;
		info.info_mob_count = p_mob_count;
		info.info_arrow_count = 30;
		info.info_appear_type = e_mob_appear_type.BottomToUp;
		info.info_expired_time = 60;
		info.info_value_type = e_cost_type.STAMINA;
		info.info_value = 1;
		return info;
	}

	/// <summary>
	/// Two stages in a row; the quest's form has the quest's id (the lobby looks forms up by quest
	/// id, the battle by info_quest_form_idx).
	/// </summary>
	static void write_quests()
	{
		table_quest t = table<table_quest>();
		t._dic_info.Add(QUEST_1, quest(QUEST_1, 1, 0, QUEST_2, 5));
		t._dic_info.Add(QUEST_2, quest(QUEST_2, 2, QUEST_1, 0, 8));
		t.save_data(file("game_data/info_quest"));
	}

	static void write_quest_forms()
	{
		table_quest_form t = table<table_quest_form>();
		foreach (int id in new int[] { QUEST_1, QUEST_2 })
		{
			info_quest_form form = new info_quest_form();
			form.info_id = id;
			form.load_scene = SCENE_STAGE;
			form.enermy_package_idx = ENEMY_PACKAGE;
			t._dic_info.Add(id, form);
		}
		t.save_data(file("game_data/info_quest_form"));
	}

	static void write_preload()
	{
		table_pre_load t = table<table_pre_load>();
		pre_load_info info = new pre_load_info();
		info.info_id = 1;
		info.info_group = 1;
		info.info_res = RES_ITEM_BOW;
		info._lst_res.Add(RES_ITEM_BOW);
		t._dic_info.Add(info.info_id, info);

		pre_load_info ava = new pre_load_info();
		ava.info_id = 1;	// the hero's set group
		ava.info_res = RES_ATLAS;
		t._dic_info_ava.Add(ava.info_id, ava);
		t.save_data(file("game_data/info_preload"));
	}

	static void write_players()
	{
		table_player t = table<table_player>();
		int[] total_exp = { 0, 100, 300, 600, 1000 };
		for (int rank = 1; rank <= total_exp.Length; ++rank)
		{
			t._dic_info.Add(rank, new info_player { info_rank = rank, info_total_exp = total_exp[rank - 1] });
		}
		t.save_data(file("game_data/info_player"));
	}

	static void write_buff_strings()
	{
		table_buff_string t = table<table_buff_string>();
		data_dgs_string data = new data_dgs_string();
		data._index = BUFF_STRING_ATK;
		data._name = "buff_atk";
		data._ko_text = data._en_text = data._jp_text = data._ch_text = data._idn_text = "ATK +{0}";
		data._lst_replace.Add("{0}");
		t._dic_info.Add(data._index, data);
		t.save_data(file("game_data/info_buff_string"));
	}

	/// <summary>
	/// Active skills only, levels 2 and 3 (table_skill_price.find_data reads the ACTIVE group).
	/// </summary>
	static void write_skill_prices()
	{
		table_skill_price t = table<table_skill_price>();
		Dictionary<int, info_skill_price> active = new Dictionary<int, info_skill_price>();
		for (int lv = 2; lv <= 3; ++lv)
		{
			info_skill_price price = new info_skill_price();
			price.info_id = SKILL_FIRE;
			price.info_equip_type = e_skill_equip.ACTIVE;
			price.info_skill_level = lv;
			price.info_coin = 100 * (lv - 1);
			price.info_player_level = lv - 1;
			active.Add(lv, price);
		}
		t._dic_info.Add(e_skill_equip.ACTIVE, active);
		t.save_data(file("game_data/info_skill_price"));
	}

	static void write_str_results()
	{
		table_str_result t = table<table_str_result>();
		t._dic_info.Add(1, new List<info_str_result> { new info_str_result { info_id = 1, info_condi = 1, info_str_code = STR_RESULT_CLEAR } });
		t._dic_info.Add(2, new List<info_str_result> { new info_str_result { info_id = 2, info_condi = 2, info_str_code = STR_RESULT_FAIL } });
		t.save_data(file("game_data/info_str_result"));
	}

	// ---- the launch's tables: dialogs, missions, rewards, gacha, outland, dungeons, tips ----

	/// <summary>
	/// Quest 200001's dialog: its checker prefab and its string file of one line.
	/// </summary>
	static void write_dgs()
	{
		table_dgs t = table<table_dgs>();
		data_dgs dgs = new data_dgs();
		dgs._index = DGS_QUEST_1;
		dgs._res = RES_DGS_QUEST_1;
		dgs._ui_res = RES_DGS_UI_QUEST_1;
		dgs._data_string = "game_data/dgs_string_200001";
		dgs._ko_text = dgs._en_text = dgs._jp_text = dgs._ch_text = dgs._idn_text = "Stage 1";
		t._dic_info.Add(dgs._index, dgs);
		t.save_data(file("game_data/data_dgs"));

		table_dgs_string strings = table<table_dgs_string>();
		data_dgs_string line = new data_dgs_string();
		line._index = 1;
		line._name = "hero_1";
		line._ko_text = line._en_text = line._jp_text = line._ch_text = line._idn_text = "Here they come.";
		strings._dic_info.Add(line._index, line);
		strings.save_data(file("game_data/dgs_string_200001"));
	}

	/// <summary>
	/// One daily mission: clear one stage, open from level 1, rewarded by REWARD_1.
	/// </summary>
	static void write_achieve()
	{
		table_achieve t = table<table_achieve>();
		info_achieve info = new info_achieve();
		info.info_id = MISSION_DAILY;
		info.info_group = 1;
		info.info_rank = 1;
		info.info_str_id = STR_MISSION;
		info.info_str_sub_id = STR_MISSION;
		info.info_goal = 1;
		info.info_reward_id = REWARD_1;
		info.info_reward_str = STR_MISSION;
		info.info_start_date = info.info_reward_start_date = info.info_show_start_date = new DateTime(2020, 1, 1);
		info.info_end_date = info.info_reward_end_date = info.info_show_end_date = new DateTime(2099, 12, 31);
		info.info_type = FenteRio.e_achieve_type.Daily;
		info.info_terms_level = "1";
		t._dic_info.Add(info.info_id, info);
		t.save_data(file("game_data/info_achieve"));
	}

	/// <summary>
	/// table_reward's layout: normal rewards, package blocks (key, count, rows), groups. Reward 1
	/// always gives gacha 1.
	/// </summary>
	static void write_reward()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Open(file("game_data/info_reward"), FileMode.Create)))
		{
			writer.Write(1);
			new info_reward_normal { info_id = REWARD_1, info_confirm = REWARD_1, info_select = 0 }.write_file(writer);

			writer.Write(1);
			writer.Write(REWARD_1);
			writer.Write(1);
			new info_reward_package { info_package_id = REWARD_1, info_group_id = REWARD_1, info_drop_type = e_package_drop.GACHAPON, info_drop_id = GACHA_1, info_prob = 1000000 }.write_file(writer);

			writer.Write(1);
			new info_reward_group { info_id = REWARD_1 }.write_file(writer);
		}
	}

	/// <summary>
	/// table_gachapon's layout: the gachas, then the package, avatar, item and consumable pools
	/// (count of keys; key, count, rows). Gacha 1 draws the bow.
	/// </summary>
	static void write_gachapon()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Open(file("game_data/info_gachapon"), FileMode.Create)))
		{
			writer.Write(1);
			new info_gachapon { info_id = GACHA_1, info_package_id = GACHA_1 }.write_file(writer);

			writer.Write(1);
			writer.Write(GACHA_1);
			writer.Write(1);
			new info_gachapon_package { info_drop_type = e_package_drop.ITEM, info_drop_group_id = GACHA_1, info_prob = 1000000 }.write_file(writer);

			writer.Write(0);

			writer.Write(1);
			writer.Write(GACHA_1);
			writer.Write(1);
			new info_item_group { info_item_id = ITEM_BOW, info_prob = 1000000 }.write_file(writer);

			writer.Write(0);
		}
	}

	static void write_outland()
	{
		table_outland t = table<table_outland>();
		t._dic_info.Add(OUTLAND_1, new info_outland { info_id = OUTLAND_1, info_quest = QUEST_2 });
		t.save_data(file("game_data/info_outland"));
	}

	static void write_dungeons()
	{
		table_trial_dungeon trial = table<table_trial_dungeon>();
		trial._dic_info.Add(TRIAL_1, new info_trial { info_id = TRIAL_1, info_str_id = STR_TRIAL, info_story_str_id = STR_TRIAL });
		trial.save_data(file("game_data/info_trial_dungeon"));

		table_weekly_dungeon weekly = table<table_weekly_dungeon>();
		weekly._dic_info.Add(WEEKLY_1, new info_weekly_dungeon { info_id = WEEKLY_1, info_str_id = STR_WEEKLY, info_story_str_id = STR_WEEKLY });
		weekly.save_data(file("game_data/info_weekly_dungeon"));

		table_hidden_dungeon hidden = table<table_hidden_dungeon>();
		hidden._dic_info.Add(HIDDEN_1, new info_hidden_dungeon { info_id = HIDDEN_1 });
		hidden._dic_info_reward.Add(REWARD_1, new List<info_hidden_dungeon_reward> { new info_hidden_dungeon_reward { info_reward_group = REWARD_1 } });
		hidden._dic_info_alram.Add(1, new info_hidden_alram_rule { info_grade = 1, info_msg_prob = 1000 });
		hidden.save_data(file("game_data/info_hidden_dungeon"));
	}

	static void write_tips()
	{
		table_tip t = table<table_tip>();
		t._dic_info.Add(TIP_ROOM, new string_tip { _index = TIP_ROOM, _e_type = e_tip_type._e_room_name, _ko_text = "Come and play", _en_text = "Come and play", _jp_text = "Come and play", _ch_text = "Come and play" });
		t.save_data(file("game_data/info_tip"));
	}
}
