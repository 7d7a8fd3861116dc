using System;
using Xunit;
using UnityEngine;

public class language_tests : IDisposable
{
	public void Dispose()
	{
		test_scene.end(null);	// the saved language and options go with it
	}

	// A restart: the player closes (writing PlayerPrefs, as Unity does), the first scene is built
	// again and its first frame runs (string table, language, patch check with the saved options).
	static void restart()
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		first_scene.build();
		EngineLoop.Frame();
	}

	static void start(string p_name)
	{
		test_scene.fresh(p_name);
		first_scene.build();
		EngineLoop.Frame();
	}

	[Fact]
	public void strings_by_key_name_follow_the_chosen_language_also_after_a_restart()
	{
		start("language_tests");
		table_string strings = table_string.singleton;
		Assert.Equal(e_language_type._e_en, mgr_gui.singleton.m_e_lan_type);
		Assert.Equal("Quitting", strings.get_string_by_keyname("msg_process_quit"));
		Assert.Equal("종료 중", strings.get_string_by_keyname("msg_process_quit", e_language_type._e_ko));
		Assert.Equal(string.Empty, strings.get_string_by_keyname("no_such_name"));
		Assert.Null(strings.find_info("no_such_name"));

		// Traditional Chinese, picked on the language panel the option button opens, and confirmed
		mgr_gui.singleton.request_lobby_option();
		mgr_gui.singleton._pl_change_lang.on_china_tr();
		GameObject.Find("panel_msg(Clone)").GetComponent<ui_panel_msg>().on_click_ok();
		EngineLoop.Frame();
		Assert.Empty(EngineLoop.errors);
		Assert.Equal("結束中", strings.get_string_by_keyname("msg_process_quit"));
		Assert.Equal("結束中", strings.get_string_by_key(strings.find_info("msg_process_quit")._index));
		Assert.Equal("結束中", mgr_gui.singleton.show_msg_by_string_index(e_ui_msg_type._e_normal, "msg_process_quit", e_ui_msg._e_ok).m_ui_msg.text);

		restart();
		Assert.Equal(e_language_type._e_ch_tr, mgr_gui.singleton.m_e_lan_type);
		Assert.Equal("結束中", table_string.singleton.get_string_by_keyname("msg_process_quit"));
	}

	[Fact]
	public void options_changed_on_the_option_widgets_survive_a_restart()
	{
		start("option_tests");
		Assert.True(mgr_gui.singleton._b_opt_effect);
		Assert.False(mgr_sound.singleton.muteBgMusic);
		Assert.False(mgr_gui.singleton._b_opt_alarm);

		// the option panel's widgets, stood in for by blank objects carrying their classes
		new GameObject("graphic").AddComponent<ui_option_graphic>().on_effect_2();
		new GameObject("sound").AddComponent<ui_option_sound>().on_background_2();
		ui_option_system system = new GameObject("system").AddComponent<ui_option_system>();
		system.on_notice_3();	// the toggle's first call, at its start, changes nothing
		system.on_notice_3();

		restart();
		Assert.False(mgr_gui.singleton._b_opt_effect);
		Assert.True(mgr_gui.singleton._b_opt_buff_icn);
		Assert.True(mgr_sound.singleton.muteBgMusic);
		Assert.True(mgr_gui.singleton._b_opt_alarm);
	}
}
