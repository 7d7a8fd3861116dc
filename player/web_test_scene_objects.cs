// The objects that the web API test scene holds (src/FenteRio/web_test_scene.cs, an OnGUI screen
// of its own, without prefabs; the scene file is an engine asset and is not here): the UI anchors,
// then one object per class, named after it, each waking as it is added.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class web_test_scene_objects
{
	// What web_test_scene uses: the managers, the tables its load_table loads, service_info and
	// web; then what the code reaches on its own: mgr_sound (the patch check's sound options),
	// mgr_obj and table_achieve (the login's mission reply ranks the player and scans the daily
	// missions; this scene loads no achievements), table_string and mgr_input (a network error's
	// message box). web_test_scene last: its Awake marks the web test before the others Start.
	public static readonly Type[] classes =
	{
		typeof(mgr_gui), typeof(mgr_resource),
		typeof(table_skill_res), typeof(table_skill), typeof(table_skill_price), typeof(table_avatar), typeof(table_buff),
		typeof(table_common), typeof(table_dgs), typeof(table_enemy), typeof(table_gachapon), typeof(table_item),
		typeof(table_quest), typeof(table_resource), typeof(table_reward), typeof(table_scene), typeof(table_player),
		typeof(table_achieve), typeof(table_string), typeof(mgr_input), typeof(mgr_sound), typeof(mgr_obj), typeof(mgr_charge),
		typeof(FenteRio.service_info), typeof(FenteRio.web), typeof(FenteRio.web_test_scene),
	};

	public static List<Component> build()
	{
		GameObject root = new GameObject("root_web_test");
		GameObject[] anchors = first_scene.ui_anchors();
		List<Component> woken = first_scene.add_objects(classes, root.transform);
		mgr_gui.singleton.m_ui_2d_anchor = anchors;
		mgr_gui.singleton.m_ui_top_anchor = anchors;
		((FenteRio.web_test_scene)woken[woken.Count - 1])._web = FenteRio.web.singleton;
		point_at(first_scene.web_servers_url());
		return woken;
	}

	// The inspector's server values: the service info's URL on the web stand-ins at p_web_url,
	// and its server address there too until the service info names it (the Login button is drawn
	// once the tables are loaded, whether the service info has arrived or not).
	public static void point_at(string p_web_url)
	{
		first_scene.set_service_info(p_web_url);
		FenteRio.service_info.singleton._server_addr = p_web_url;
	}
}
