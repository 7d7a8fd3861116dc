// The start: plays Unity's part. It creates the objects that the first scene holds,
// adds the game's classes to them, and runs the frame loop until Application.Quit
// or the frame limit given on the command line (default 600).
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int max_frames = 600;
		if (args.Length > 0)
			int.TryParse(args[0], out max_frames);

		int frames = EngineLoop.Run(max_frames);
		Console.WriteLine("player: ran " + frames + " frames" + (EngineLoop.quit_requested ? ", quit by the game" : ", frame limit reached"));
		return 0;
	}
}
