// Stand-in for NGUI's NGUITools: the helpers the panels call (adding a prefab copy under a
// parent, finding the camera that draws a layer, stripping [..] text symbols, walking up to a
// component, shifting draw depths, activating an object).
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	// Colour [rrggbb] / [rrggbbaa], [-] and the style symbols [b] [i] [u] [s] [c] [sub] [sup] [url=..].
	static readonly Regex s_symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?su[bp]|/?url(?:=[^\]]*)?)\]");

	// A copy of prefab under parent, at its origin, on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (null != go && null != parent)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// The first enabled camera, on an active object, whose culling mask includes layer (the
	// engine stand-in's list of objects stands in for Camera.allCameras).
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (GameObject go in GameObject.s_all.ToArray())
		{
			Camera cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
			if (null != cam && cam.enabled && 0 != (cam.cullingMask & mask))
			{
				return cam;
			}
		}
		return null;
	}

	public static string StripSymbols(string text)
	{
		return null == text ? null : s_symbols.Replace(text, "");
	}

	// The T on go or on its nearest parent that has one.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (null == go)
		{
			return null;
		}
		for (Transform t = go.transform; null != t; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (null != comp)
			{
				return comp;
			}
		}
		return null;
	}

	// Adds adjustment to the depth of every panel under go when go is a panel (returns 1), else
	// to every widget under it (returns 2); 0 when there is neither.
	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (null == go)
		{
			return 0;
		}
		if (null != go.GetComponent<UIPanel>())
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
			{
				p.depth += adjustment;
			}
			return 1;
		}
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget w in widgets)
		{
			w.depth += adjustment;
		}
		return widgets.Length > 0 ? 2 : 0;
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go.activeSelf != state)
		{
			go.SetActive(state);
		}
	}
}
