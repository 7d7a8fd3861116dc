// The start: plays Unity's part. It builds the first scene's objects (first_scene), with the
// game's classes on them, and runs the frame loop until Application.Quit or the frame limit given
// on the command line (default 600); then it writes PlayerPrefs, as Unity does when the player
// closes, and prints the panels left open.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int max_frames = 600;
		if (args.Length > 0)
			int.TryParse(args[0], out max_frames);

		first_scene.build();
		int frames = EngineLoop.Run(max_frames);
		PlayerPrefs.Save();
		Console.WriteLine("player: ran " + frames + " frames" + (EngineLoop.quit_requested ? ", quit by the game" : ", frame limit reached") + ", " + EngineLoop.errors.Count + " script errors");
		Console.WriteLine("player: panels open: " + mgr_gui.singleton.get__ui_stack_string().Trim().Replace(Environment.NewLine, ", "));
		if (EngineLoop.errors.Count > 0)
			Console.WriteLine("player: the launch stopped at: " + EngineLoop.errors[0].Message);
		return 0;
	}
}
