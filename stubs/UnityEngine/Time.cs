// Stand-in for UnityEngine.Time: the engine clock. It is simulated: each EngineLoop.Frame moves it
// on by EngineLoop.frame_seconds (scaled by timeScale); realtimeSinceStartup and unscaledTime are the unscaled clock.
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_time, s_unscaled_time, s_delta, s_unscaled_delta, s_fixed_time, s_level_load_time;
		internal static bool s_in_fixed;
		static float s_time_scale = 1f, s_fixed_delta = 0.02f;

		internal static void advance(float step)
		{
			s_unscaled_delta = step;
			s_unscaled_time += step;
			s_delta = step * s_time_scale;
			s_time += s_delta;
		}
		internal static void reset()
		{
			s_time = s_unscaled_time = s_delta = s_unscaled_delta = s_fixed_time = s_level_load_time = 0f;
			s_in_fixed = false;
			s_time_scale = 1f;
		}

		public static float time { get { return s_in_fixed ? s_fixed_time : s_time; } }
		public static float deltaTime { get { return s_in_fixed ? s_fixed_delta : s_delta; } }
		/// <summary>
		/// There is no smoothing here: this is the last frame's scaled step, while Unity smooths it
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_delta; } }
		public static float unscaledTime { get { return s_unscaled_time; } }
		public static float unscaledDeltaTime { get { return s_unscaled_delta; } }
		public static float realtimeSinceStartup { get { return s_unscaled_time; } }
		public static float timeSinceLevelLoad { get { return s_time - s_level_load_time; } }
		public static float fixedDeltaTime { get { return s_fixed_delta; } }
		public static float timeScale
		{
			get { return s_time_scale; }
			set
			{
				// Values above 100 are kept here, unlike Unity, which also rejects them.
				if (value < 0f) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
				else s_time_scale = value;
			}
		}
	}
}
