// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, Event), typed in place of a mouse
// and keyboard. The engine loop calls OnGUI on each enabled behaviour every frame, inside one pass
// (begin_pass/end_pass). Nothing is drawn: when the controls drawn in a pass change, they are printed
// (labels, buttons and grid entries as [text], text fields and areas as #N: text, by their order).
// Typed lines (type) are taken in order, each once the screen has drawn a control it fits: a line that
// is a button's or grid entry's text clicks it on the next pass; "#N=text" sets the N-th field there
// (a line whose control the next pass does not draw waits for the screen to draw it again).
// Event.current is an event that is no key press.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		static readonly Queue<string> s_typed = new Queue<string>();
		static List<string> s_drawn = new List<string>();
		static string s_last_drawn = "";
		static string s_click;
		static int s_field, s_set_field = -1;
		static string s_set_text;

		// A typed line, as if clicked or typed once the screen shows it.
		public static void type(string line) { s_typed.Enqueue(line); }
		// Typed lines not yet taken.
		public static int pending { get { return s_typed.Count; } }

		internal static void reset()
		{
			s_typed.Clear();
			s_drawn.Clear();
			s_last_drawn = "";
			s_click = null;
			s_set_field = -1;
		}

		internal static void begin_pass()
		{
			s_drawn = new List<string>();
			s_field = 0;
		}

		internal static void end_pass()
		{
			string drawn = string.Join("\n", s_drawn);
			if (drawn != s_last_drawn && s_drawn.Count > 0)
				Console.WriteLine("gui:\n  " + string.Join("\n  ", s_drawn));
			s_last_drawn = drawn;
			s_click = null;
			s_set_field = -1;
			if (0 == s_typed.Count)
				return;
			string line = s_typed.Peek();
			int eq = line.IndexOf('=');
			int n;
			if (line.StartsWith("#") && eq > 1 && int.TryParse(line.Substring(1, eq - 1), out n))
			{
				if (n >= s_field)
					return;
				s_set_field = n;
				s_set_text = line.Substring(eq + 1);
			}
			else if (s_drawn.Contains("[" + line + "]"))
				s_click = line;
		}

		internal static bool clicked(string text)
		{
			s_drawn.Add("[" + text + "]");
			if (text != s_click)
				return false;
			s_click = null;
			s_typed.Dequeue();
			return true;
		}

		static string field(string text)
		{
			int n = s_field++;
			if (n == s_set_field)
			{
				text = s_set_text;
				s_set_field = -1;
				s_typed.Dequeue();
			}
			s_drawn.Add("#" + n + ": " + text);
			return text;
		}

		public static bool Button(Rect position, string text) { return clicked(text); }
		public static void Label(Rect position, string text) { s_drawn.Add(text); }
		public static string TextField(Rect position, string text) { return field(text); }
		public static string TextArea(Rect position, string text) { return field(text); }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			for (int i = 0; i < texts.Length; ++i)
				if (clicked(texts[i]))
					selected = i;
			return selected;
		}
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.clicked(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static void Space(float pixels) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public sealed class Event
	{
		static readonly Event s_current = new Event();
		public static Event current { get { return s_current; } }
		public bool isKey { get { return false; } }
		public KeyCode keyCode { get { return KeyCode.None; } }
	}
}
