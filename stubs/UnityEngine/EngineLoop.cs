// Stand-in for the Unity engine's player loop: what Unity itself does between frames.
// Not a Unity API; the player (player/) and the tests drive the scripts through it.
namespace UnityEngine
{
	public static class EngineLoop
	{
		public static int frame_count;
		public static bool quit_requested;

		// Runs one frame.
		public static void Frame()
		{
			frame_count++;
		}

		// Runs frames until Application.Quit or max_frames; returns the frames run.
		public static int Run(int max_frames)
		{
			int n = 0;
			while (!quit_requested && n < max_frames)
			{
				Frame();
				n++;
			}
			return n;
		}
	}
}
