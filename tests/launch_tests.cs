using System;
using Xunit;
using UnityEngine;

public class launch_tests : IDisposable
{
	servers.web_host m_host;

	public void Dispose()
	{
		test_scene.end(m_host);
	}

	// Frames until the main menu is up (for at most p_seconds: a server's answer may come on the
	// way), then one for its Start.
	public static ui_panel_base run_to_main_menu(double p_seconds)
	{
		DateTime limit = DateTime.Now.AddSeconds(p_seconds);
		while (null == mgr_gui.singleton.get_ui_pl(ui_panel_main_menu.type_name()) && DateTime.Now < limit)
		{
			EngineLoop.Frame();
		}
		EngineLoop.Frame();
		return mgr_gui.singleton.get_ui_pl(ui_panel_main_menu.type_name());
	}

	[Fact]
	public void launch_runs_from_the_first_scene_through_the_placeholder_panels_to_the_main_menu_in_single_play()
	{
		test_scene.fresh("launch_tests");
		PlayerPrefs.SetInt("cash", 250);
		PlayerPrefs.SetInt("gold", 4000);
		PlayerPrefs.SetInt("stamina", 7);

		m_host = servers.web_host.start(0);
		first_scene.build();
		FenteRio.service_info.singleton.m_serviceinfo_dev_url = m_host.url + "/service_info";
		ui_panel_base main_menu = run_to_main_menu(10);

		// patch check (with the service info from the web stand-in) -> load tables -> game service sign-in -> init_game -> main menu (its labels set at its Start), nothing failing
		Assert.Equal("SHOP", Assert.IsType<ui_panel_main_menu>(main_menu)._lbl_store.text);
		Assert.Empty(EngineLoop.errors);
		Assert.Equal(m_host.url, FenteRio.service_info.singleton._server_addr);
		Assert.Equal("local_player", mgr_wrap_native.singleton._login._id);
		Assert.Equal("ui_panel_main_menu", mgr_gui.singleton.get__ui_stack_string().Trim());

		// the user's values from PlayerPrefs, on the self control's user info
		Assert.True(mgr_obj.singleton.get_self_control()._b_self);
		Assert.Equal(250UL, FenteRio.web.singleton._user_info._cash);
		Assert.Equal(4000UL, FenteRio.web.singleton._user_info._coin);
		Assert.Equal(7UL, FenteRio.web.singleton._user_info._stamina);

		// the tables, also those the launch did not load before
		Assert.NotNull(table_quest.singleton.find_quest(200001));
		Assert.Equal(101, table_dgs.singleton.find_info(200001)._res);
		Assert.Equal(FenteRio.e_achieve_type.Daily, table_achieve.singleton.find_info(1).info_type);
		Assert.Equal(200002, Assert.Single(table_outland.singleton.find_info_outland_list(1)).info_quest);
		Assert.NotNull(table_hidden_dungeon.singleton.find_info_hidden_dungeon(1));
		Assert.Equal(1, table_reward.singleton.find_data(table_achieve.singleton.find_info(1).info_reward_id).info_confirm);
	}

	[Fact]
	public void the_ad_plugin_marks_the_device_a_test_device_only_in_its_test_ads_mode()
	{
		test_scene.fresh("launch_tests");
		first_scene.build();
		EngineLoop.Frame();
		GoogleMobileAds.Api.RewardBasedVideoAd _video = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;

		// the first load at Start, in the test ads mode (the inspector's default)
		Assert.Equal(new[] { FenteRio.util.get_device_id() }, _video.last_request.test_devices);

		UnityEngine.Advertisements.ShowResult? _result = null;
		mgr_ad_plugin.singleton._b_test_unity_ads_mode = false;
		mgr_ad_plugin.singleton.request_admob_by_callback(r => _result = r);
		Assert.Empty(_video.last_request.test_devices);
		Assert.Equal(UnityEngine.Advertisements.ShowResult.Failed, _result);
	}
}
