using System;
using System.IO;
using Xunit;
using UnityEngine;

// The player as started from the command line (player/Program.cs), taps typed on its standard input.
public class player_tests : IDisposable
{
	readonly TextReader m_in = Console.In;
	readonly TextWriter m_out = Console.Out;

	public void Dispose()
	{
		Console.SetIn(m_in);
		Console.SetOut(m_out);
		test_scene.end(null);
	}

	[Fact]
	public void typed_taps_open_the_cheat_panel_from_the_main_menu_type_the_gold_and_set_it()
	{
		test_scene.fresh("player_tests");
		Console.SetIn(new StringReader("ui_panel_main_menu.on_cheat\nui_panel_option.m_input_gold=150\nui_panel_option.on_gold\n"));
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);

		// the player's Program, named as the server stand-ins' is
		typeof(first_scene).Assembly.GetType("Program").GetMethod("Main").Invoke(null, new object[] { new string[] { "first", "600" } });

		Assert.Empty(EngineLoop.errors);
		Assert.Equal(150UL, FenteRio.web.singleton._user_info._coin);
		Assert.Contains("player: panels open: ui_panel_main_menu, ui_panel_option", printed.ToString());
	}
}
