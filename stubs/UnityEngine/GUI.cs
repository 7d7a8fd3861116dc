// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, Event): nothing is drawn (OnGUI
// is not called by this engine), buttons are never pressed and fields keep their text.
namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static string TextField(Rect position, string text) { return text; }
		public static string TextArea(Rect position, string text) { return text; }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public sealed class Event
	{
		// Only set while OnGUI runs, which never happens here.
		public static Event current { get { return null; } }
		public bool isKey { get { return false; } }
		public KeyCode keyCode { get { return KeyCode.None; } }
	}
}
