using System;
using System.IO;
using System.Collections.Generic;
using Xunit;
using UnityEngine;

public class launch_tests : IDisposable
{
	public void Dispose()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void launch_wakes_the_first_scene_loads_strings_and_language_and_reaches_the_patch_request()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "launch_tests_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefs);
		EngineLoop.Reset();

		List<Component> woken = first_scene.build();
		Assert.Same(mgr_gui.singleton, woken[0]);
		Assert.Same(FenteRio.web.singleton, woken[woken.Count - 2]);
		Assert.Same(mgr_loader.singleton, woken[woken.Count - 1]);
		Assert.NotNull(mgr_network.singleton.network);

		EngineLoop.Frame();

		// mgr_loader.Start: the string table, then the language and its banned words
		Assert.Equal("Checking patch", table_string.singleton.find_info(2068)._en_text);
		Assert.Equal(e_language_type._e_en, mgr_gui.singleton.m_e_lan_type);
		Assert.Equal(e_banned_word._nick, table_banned_word.singleton.find_info(1).info_type);

		// web.Start asks for the patch check, which stops at the panel prefab no asset holds;
		// nothing else failed on the way (mgr_network woke after mgr_gui, as it must)
		Exception stop = Assert.Single(EngineLoop.errors);
		Assert.IsType<ArgumentException>(stop);
		Assert.Contains("mgr_gui.request_checking_patch", stop.StackTrace);
	}
}
