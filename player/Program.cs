// The start: plays Unity's part. Its first argument names the scene to build: `first` (the default:
// first_scene, the game's launch) or `web_test` (web_test_scene_objects, the web API test screen,
// whose OnGUI is answered by typed lines, see stubs/UnityEngine/GUI.cs). Either reads typed lines
// from standard input: GUI lines, and taps (player/taps.cs) that press the panels' buttons. It then
// runs the frame loop until Application.Quit, the end of the typed lines, or the frame limit given
// as the next argument (default 600); then it writes PlayerPrefs, as Unity does when the player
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

		if ("web_test" == scene)
			web_test_scene_objects.build();
		else
			first_scene.build();
		int frames = run_typed(max_frames);
		PlayerPrefs.Save();
		Console.WriteLine("player: ran " + frames + " frames" + (EngineLoop.quit_requested ? ", quit by the game" : frames < max_frames ? ", input ended" : ", frame limit reached") + ", " + EngineLoop.errors.Count + " script errors");
		taps.print_panels();
		if (EngineLoop.errors.Count > 0)
			Console.WriteLine("player: the launch stopped at: " + EngineLoop.errors[0].Message);
		return 0;
	}

	// Frames at the engine's pace. Each line read from standard input goes to the GUI, or, a tap, is
	// pressed between frames once the lines before it were taken and its component is live, one a
	// frame; after the next frame the panels open are printed. Once a line was typed, the input has
	// ended and every line was taken, one more second of frames lets the last reply arrive.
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

		EngineLoop.paced = true;
		int n = 0, after = 0;
		bool typed = false;
		while (!EngineLoop.quit_requested && n < max_frames && after < 60)
		{
			string line;
			bool tapped = false;
			while (!tapped && lines.TryPeek(out line))
			{
				if (!taps.is_tap(line))
					GUI.type(line);
				else if (0 == GUI.pending && taps.press(line))
					tapped = true;
				else
					break;
				lines.TryDequeue(out line);
				typed = true;
			}
			// one frame, then OnApplicationQuit if the game quit in it
			n += EngineLoop.Run(1);
			if (tapped)
				taps.print_panels();
			if (typed && ended && lines.IsEmpty && 0 == GUI.pending)
				after++;
		}
		return n;
	}
}
