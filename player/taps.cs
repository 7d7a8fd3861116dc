// Typed taps: a line "<class>.<method>" presses the button that the prefab wires to that method (no
// prefab here carries its buttons): the method is called on the live component of that class, as an
// NGUI button's onClick delegate calls it; "<class>.<field>=text" types the text into that UIInput
// field. Live: active in the UI root (so in the scene and woken) and drawn, that is live at the
// check a frame before too (so its Start has run); "<class>#N" names the N-th of several (from 0,
// in the UI's order). A line waits until its component is live.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class taps
{
	static readonly Regex s_tap = new Regex(@"^(\w+)(?:#(\d+))?\.(\w+)(?:=(.*))?$");
	static HashSet<MonoBehaviour> s_drawn = new HashSet<MonoBehaviour>();

	public static bool is_tap(string p_line)
	{
		return s_tap.IsMatch(p_line);
	}

	// Presses or types once the component is live; false while the line waits for it (checked once
	// a frame).
	public static bool press(string p_line)
	{
		Match m = s_tap.Match(p_line);
		int index = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
		List<MonoBehaviour> found = new List<MonoBehaviour>();
		MonoBehaviour[] now = live();
		foreach (MonoBehaviour mb in now)
		{
			if (m.Groups[1].Value == mb.GetType().Name && s_drawn.Contains(mb))
				found.Add(mb);
		}
		s_drawn = new HashSet<MonoBehaviour>(now);
		if (index >= found.Count)
			return false;
		MonoBehaviour target = found[index];
		if (m.Groups[4].Success)
		{
			FieldInfo f = target.GetType().GetField(m.Groups[3].Value);
			UIInput input = null == f ? null : f.GetValue(target) as UIInput;
			if (null == input)
				Console.WriteLine("player: " + p_line + ": no UIInput " + m.Groups[3].Value);
			else
				input.value = m.Groups[4].Value;
			return true;
		}
		EventDelegate del = new EventDelegate();
		del.Set(target, m.Groups[3].Value);
		try
		{
			del.Execute();
		}
		catch (TargetInvocationException e)
		{
			// a script error, logged as the engine logs one thrown by a button's handler
			EngineLoop.errors.Add(e.InnerException);
			Debug.LogException(e.InnerException);
		}
		return true;
	}

	// The panels open in the UI and the non-empty texts of the labels they show, "panel: field =
	// text"; a label of a unit inside a panel is named as a tap names the unit ("<class>#N.field").
	public static void print_panels()
	{
		List<string> panels = new List<string>(), texts = new List<string>();
		Dictionary<string, int> counts = new Dictionary<string, int>();
		Dictionary<MonoBehaviour, string> names = new Dictionary<MonoBehaviour, string>();
		MonoBehaviour[] all = live();
		foreach (MonoBehaviour mb in all)
		{
			string name = mb.GetType().Name;
			int n;
			counts.TryGetValue(name, out n);
			counts[name] = n + 1;
			names[mb] = 0 == n ? name : name + "#" + n;
		}
		foreach (MonoBehaviour mb in all)
		{
			ui_panel_base panel = mb.GetComponentInParent<ui_panel_base>();
			if (null == panel)
				continue;
			if (panel == mb)
				panels.Add(names[mb]);
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				UILabel lbl = f.GetValue(mb) as UILabel;
				if (null != lbl && lbl.gameObject.activeInHierarchy && 0 < lbl.text.Length)
					texts.Add("  " + names[panel] + ": " + (panel == mb ? "" : names[mb] + ".") + f.Name + " = " + lbl.text.Replace("\n", "\\n"));
			}
		}
		Console.WriteLine("player: panels open: " + string.Join(", ", panels));
		foreach (string text in texts)
			Console.WriteLine(text);
	}

	static MonoBehaviour[] live()
	{
		return GameObject.Find("ui_root").GetComponentsInChildren<MonoBehaviour>();
	}
}
