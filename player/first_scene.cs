// The objects that the first scene holds (the scene file is an engine asset and is not here):
// the scene roots, the managers and the table components, with the game's own classes on them.
// Each class wakes as it is added, in this order; Start runs on the first frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class first_scene
{
	// mgr_gui first (mgr_network reads its language in Awake); mgr_resource and the tables before
	// loading; mgr_sound before the patch panel; then the managers; mgr_loader and web last, as
	// their Start begins the launch (mgr_loader's loads the strings the patch panel web opens reads).
	public static readonly Type[] classes =
	{
		typeof(mgr_gui), typeof(mgr_resource),
		typeof(table_string), typeof(table_banned_word), typeof(table_coding_string), typeof(table_resource),
		typeof(table_shop_product), typeof(table_item), typeof(table_scene), typeof(table_buff), typeof(table_skill_res),
		typeof(table_skill), typeof(table_avatar), typeof(table_common), typeof(table_enemy), typeof(table_quest),
		typeof(table_quest_form), typeof(table_pre_load), typeof(table_player), typeof(table_buff_string),
		typeof(table_skill_price), typeof(table_str_result), typeof(table_dgs), typeof(table_dgs_string),
		typeof(table_gachapon), typeof(table_reward), typeof(table_achieve), typeof(table_consume_item),
		typeof(table_consume_mix), typeof(table_local_map), typeof(table_open_content), typeof(table_outland),
		typeof(table_guild_worship), typeof(table_growth_package), typeof(table_first_purchase),
		typeof(table_season_reward), typeof(table_hidden_dungeon), typeof(table_enemy_bank),
		typeof(table_avatar_transcend), typeof(table_tip), typeof(table_shop), typeof(table_trial_dungeon),
		typeof(table_weekly_dungeon), typeof(table_gold_shop), typeof(table_energy_shop), typeof(table_ticket_shop),
		typeof(table__hud_bg),
		typeof(mgr_sound), typeof(mgr_reset), typeof(mgr_storage), typeof(mgr_obj), typeof(mgr_input),
		typeof(mgr_ingame), typeof(mgr_charge), typeof(mgr_ad_plugin), typeof(mgr_quest), typeof(mgr_blackboard),
		typeof(mgr_inven), typeof(mgr_notice_point), typeof(mgr_dgs), typeof(mgr_prologue), typeof(mgr_dungeon_map),
		typeof(mgr_buff), typeof(mgr_buff_release), typeof(mgr_formula), typeof(mgr_gui_effect), typeof(mgr_gui_util),
		typeof(mgr_skill_scene_effect), typeof(mgr_debug), typeof(mgr_box), typeof(mgr_event), typeof(mgr_product_reward),
		typeof(FenteRio.service_info), typeof(mgr_network), typeof(mgr_loader), typeof(FenteRio.web),
	};

	// The one setting that points the client at the game servers' stand-ins (stubs/servers): their
	// host, from GAME_SERVERS (default 127.0.0.1); the ports are the stand-ins' defaults (the tests
	// point web_port elsewhere).
	public static string servers_host()
	{
		string host = Environment.GetEnvironmentVariable("GAME_SERVERS");
		return string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
	}
	public static int web_port = 8087;
	public const int es_port = 10102;
	public static string web_servers_url() { return "http://" + servers_host() + ":" + web_port; }

	// One object per class, named after it, under p_parent; each class wakes as it is added.
	public static List<Component> add_objects(Type[] p_classes, Transform p_parent)
	{
		List<Component> woken = new List<Component>();
		for (int i = 0; i < p_classes.Length; ++i)
		{
			GameObject go = new GameObject(p_classes[i].Name);
			go.transform.parent = p_parent;
			woken.Add(go.AddComponent(p_classes[i]));
		}
		return woken;
	}

	// The UI root with one anchor object per e_ui_anchor, that mgr_gui places panels under
	// (m_ui_2d_anchor, m_ui_top_anchor).
	public static GameObject[] ui_anchors()
	{
		GameObject ui_root = new GameObject("ui_root");
		GameObject[] anchors = new GameObject[Enum.GetValues(typeof(e_ui_anchor)).Length];
		for (int i = 0; i < anchors.Length; ++i)
		{
			anchors[i] = new GameObject("anchor" + ((e_ui_anchor)i).ToString());
			anchors[i].transform.parent = ui_root.transform;
		}
		return anchors;
	}

	// The service info's inspector values: its URL on the web stand-ins at p_web_url (the service
	// info then names the web API).
	public static void set_service_info(string p_web_url)
	{
		FenteRio.service_info.singleton.m_e_access_server_type = FenteRio.eServerURL.Develop_External;
		FenteRio.service_info.singleton.m_serviceinfo_dev_url = p_web_url + "/service_info";
	}

	// Builds the scene: the roots root_game and root_object, then one object per class, named after
	// it, the UI root with one anchor object per e_ui_anchor that mgr_gui places panels under, and
	// the debug console's ui-stack widget.
	public static List<Component> build()
	{
		GameObject root_game = new GameObject("root_game");
		new GameObject("root_object");
		GameObject[] anchors = ui_anchors();
		GameObject ui_root = anchors[0].transform.parent.gameObject;

		List<Component> woken = add_objects(classes, root_game.transform);
		mgr_obj.singleton._root_game = root_game;
		mgr_obj.singleton._pf_control = Resources.Load<GameObject>("prefabs/pf_control");
		mgr_obj.singleton._hero_index = 100001;
		mgr_network.singleton._b_single = true;
		// the Lidgren entry server (Network.Connect_es uses it when set)
		mgr_resource._server_info = new server_info();
		mgr_resource._server_info._ip = servers_host();
		mgr_resource._server_info._port = es_port;
		mgr_gui.singleton.m_ui_2d_anchor = anchors;
		mgr_gui.singleton.m_ui_top_anchor = anchors;
		// the lobby's main and the battle's HUD panels, one slot per anchor, the loading screens'
		// background panel and the 3D UI's anchor
		mgr_gui.singleton._lst_lobby_main.AddRange(new ui_panel_base[anchors.Length]);
		mgr_gui.singleton._lst_game_hud.AddRange(new ui_panel_base[anchors.Length]);
		mgr_gui.singleton._pl_background = new GameObject("panel_background").AddComponent<ui_panel_background>();
		mgr_gui.singleton.m_ui_3d_anchor = new GameObject("anchor_3d");
		GameObject ui_stack = new GameObject("ui_stack");
		ui_stack.transform.parent = ui_root.transform;
		mgr_debug.singleton._container_ui_stack = ui_stack.AddComponent<UIWidget>();

		// The web scene's inspector values: the service info and the notices come from the web
		// stand-ins (the service info names the web API), and the login goes to the web server.
		string web_url = web_servers_url();
		set_service_info(web_url);
		mgr_wrap_native.singleton._url_notice_info = web_url + "/notice_info.xml";
		mgr_wrap_native.singleton._url_format = web_url + "/notice?Seq={0}";
		mgr_wrap_native.singleton._url_notice_lst = web_url + "/notice_list";
		mgr_network.singleton._web = FenteRio.web.singleton;
		mgr_network.singleton._server_type = e_server_type._e_web;
		return woken;
	}
}
