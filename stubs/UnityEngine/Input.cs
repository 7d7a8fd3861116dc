// Stand-in for UnityEngine.Input: there is no device here, so no input unless a test sets it
// through the test_* fields below. test_keys_down/up and test_mouse_down/up hold for one frame
// (cleared at the end of EngineLoop.Frame), as Unity's GetKeyDown/GetMouseButtonDown do.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Return = 13, Escape = 27 }

	public enum TouchPhase { Began = 0 }

	public struct Touch
	{
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		// ---- what the tests set ----
		public static Vector3 test_mouse_position;
		public static readonly HashSet<KeyCode> test_keys = new HashSet<KeyCode>();        // held
		public static readonly HashSet<KeyCode> test_keys_down = new HashSet<KeyCode>();   // pressed this frame
		public static readonly HashSet<KeyCode> test_keys_up = new HashSet<KeyCode>();     // released this frame
		public static readonly HashSet<int> test_mouse = new HashSet<int>();               // buttons held
		public static readonly HashSet<int> test_mouse_down = new HashSet<int>();
		public static readonly HashSet<int> test_mouse_up = new HashSet<int>();
		public static readonly List<Touch> test_touches = new List<Touch>();
		public static readonly Dictionary<string, float> test_axes = new Dictionary<string, float>();

		internal static void end_frame()
		{
			test_keys_down.Clear();
			test_keys_up.Clear();
			test_mouse_down.Clear();
			test_mouse_up.Clear();
		}
		internal static void reset()
		{
			end_frame();
			test_mouse_position = Vector3.zero;
			test_keys.Clear();
			test_mouse.Clear();
			test_touches.Clear();
			test_axes.Clear();
		}

		public static Vector3 mousePosition { get { return test_mouse_position; } }
		public static bool GetKey(KeyCode key) { return test_keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return test_keys_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return test_keys_up.Contains(key); }
		public static bool GetMouseButton(int button) { return test_mouse.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return test_mouse_down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return test_mouse_up.Contains(button); }
		public static float GetAxis(string axisName) { float v; return test_axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static int touchCount { get { return test_touches.Count; } }
		public static Touch GetTouch(int index) { return test_touches[index]; }
	}
}
