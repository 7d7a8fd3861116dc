// The start: plays Unity's part. Its first argument names the scene to build: `first` (the default:
// first_scene, the game's launch) or `web_test` (web_test_scene_objects, the web API test screen,
// whose OnGUI is answered by typed lines from standard input, see stubs/UnityEngine/GUI.cs). It then
// runs the frame loop until Application.Quit, the end of the typed input, or the frame limit given as
// the next argument (default 600); then it writes PlayerPrefs, as Unity does when the player
// closes, and prints the panels left open.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "first";
		int max_frames = 600;
		if (args.Length > 1)
			int.TryParse(args[1], out max_frames);

		int frames;
		if ("web_test" == scene)
		{
			web_test_scene_objects.build();
			frames = run_typed(max_frames);
		}
		else
		{
			first_scene.build();
			EngineLoop.paced = true;
			frames = EngineLoop.Run(max_frames);
		}
		PlayerPrefs.Save();
		Console.WriteLine("player: ran " + frames + " frames" + (EngineLoop.quit_requested ? ", quit by the game" : frames < max_frames ? ", input ended" : ", frame limit reached") + ", " + EngineLoop.errors.Count + " script errors");
		Console.WriteLine("player: panels open: " + mgr_gui.singleton.get__ui_stack_string().Trim().Replace(Environment.NewLine, ", "));
		if (EngineLoop.errors.Count > 0)
			Console.WriteLine("player: the launch stopped at: " + EngineLoop.errors[0].Message);
		return 0;
	}

	// Frames at the engine's pace, handing each line read from standard input to the GUI; once the
	// input has ended and every line was taken, one more second of frames lets the last reply arrive.
	static int run_typed(int max_frames)
	{
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		bool ended = false;
		Thread reader = new Thread(() =>
		{
			string line;
			while (null != (line = Console.ReadLine()))
				lines.Enqueue(line);
			ended = true;
		});
		reader.IsBackground = true;
		reader.Start();

		int n = 0, after = 0;
		while (!EngineLoop.quit_requested && n < max_frames && after < 60)
		{
			string line;
			while (lines.TryDequeue(out line))
				GUI.type(line);
			EngineLoop.Frame();
			n++;
			if (ended && lines.IsEmpty && 0 == GUI.pending)
				after++;
			Thread.Sleep((int)(EngineLoop.frame_seconds * 1000));
		}
		return n;
	}
}
