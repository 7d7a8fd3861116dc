/*
 * Small helpers for Unity objects and UI. They cover activation with different checks, reparenting
 * with reset transforms and widget depth adjustment, and positioning. They also destroy materials
 * immediately, format times and dates, and style labels that show developer placeholder text.
 */
using UnityEngine;

using System;
using System.Text;

public class util_common 
{
	/// <summary>
	/// Tolerates a null object, unlike set_active and set_active_force, which use the object
	/// directly.
	/// </summary>
	public static void set_obj_active(GameObject p_gameobject, bool p_active)
	{
		if (null != p_gameobject)
		{
			p_gameobject.SetActive(p_active);
		}
	}

	/// <summary>
	/// Compares with activeInHierarchy as well as activeSelf, so an object whose parent is inactive is
	/// still told to activate or deactivate; set_active_force compares with activeSelf only.
	/// </summary>
	public static void set_active(GameObject p_gameobject, bool p_active)
	{
		if (p_active != p_gameobject.activeInHierarchy || p_active != p_gameobject.activeSelf)
			p_gameobject.SetActive(p_active);
	}

	public static void set_active_force(GameObject p_gameobject, bool p_active)
	{
		if (p_active != p_gameobject.activeSelf)
			p_gameobject.SetActive(p_active);
	}

	/// <summary>
	/// Local position is zeroed and scale set to one, so the child sits at the parent's origin at
	/// unit scale; when the parent carries a UIWidget, adjust_depth receives the parent object and
	/// that widget's depth.
	/// </summary>
	public static void set_parent(Transform p_parent, Transform p_child)
	{
		p_child.parent = p_parent;
		p_child.localPosition = Vector3.zero;
		p_child.localScale = Vector3.one;

		UIWidget _z_widget = p_parent.gameObject.GetComponent<UIWidget>();
		if (null != _z_widget)
		{
			mgr_gui.adjust_depth(p_parent.gameObject, _z_widget.depth);
		}
	}

	/// <summary>
	/// Scale is reset to one before the position is copied, here and in set_same_worldposition.
	/// </summary>
	public static void set_same_localposition(Transform p_target, Transform p_copy_from)
	{
		p_target.localScale = Vector3.one;
		p_target.localPosition = p_copy_from.localPosition;
	}

	public static void set_same_worldposition(Transform p_target, Transform p_copy_from)
	{
		p_target.localScale = Vector3.one;
		p_target.position = p_copy_from.position;
	}

	/// <summary>
	/// Places p_next to the right of p_front: x becomes front x plus front width plus margin, while
	/// y and z are kept. A front at x 10 with width 100 and margin 5 puts next at x 115.
	/// </summary>
	public static void set_adjacent_localposition(UIWidget p_front, UIWidget p_next, float p_margin)
	{
		Vector3 _z_new_position = p_front.transform.localPosition;
		_z_new_position.x += p_front.width + p_margin;
		p_next.transform.localPosition = _z_new_position;
	}

	/// <summary>
	/// DestroyImmediate frees each material at once rather than at the end of the frame.
	/// </summary>
	public static void destory_material_array(Material[] p_material_array)
	{
		int _z_size = p_material_array.Length;
		for (int _z_index = 0; _z_index < _z_size; ++_z_index)
		{
			UnityEngine.Object.DestroyImmediate(p_material_array[_z_index]);
		}
	}

	public static void destory_material(Material p_material)
	{
		UnityEngine.Object.DestroyImmediate(p_material);
	}

	/// <summary>
	/// Writes only the non-zero hours, minutes and seconds, each followed by a space: 3725 gives
	/// "1h 2m 5s " and 0 gives an empty string. TimeSpan.Hours excludes whole days, so 90000
	/// seconds (one day and one hour) gives "1h ".
	/// </summary>
	public static string get_hour_min_sec_from_sec(int p_sec)
	{
		TimeSpan _z_time = TimeSpan.FromSeconds(p_sec);

		StringBuilder _z_string_builder = mgr_gui.singleton.get_string_builder();

		if (0 < _z_time.Hours)
		{
			_z_string_builder.AppendFormat("{0}h ", _z_time.Hours);
		}

		if (0 < _z_time.Minutes)
		{
			_z_string_builder.AppendFormat("{0}m ", _z_time.Minutes);
		}

		if (0 < _z_time.Seconds)
		{
			_z_string_builder.AppendFormat("{0}s ", _z_time.Seconds);
		}

		return _z_string_builder.ToString();
	}

	/// <summary>
	/// Shifts server_now by the device's current offset between local time and UTC; on a device
	/// nine hours ahead of UTC, nine hours are added.
	/// </summary>
	public static DateTime get_localized_server_datetime()
	{
		TimeSpan _z_diff = System.DateTime.Now - DateTime.UtcNow;
		return FenteRio.util.server_now().Add(_z_diff);
	}

	/// <summary>
	/// Magenta bold italic marks developer text, while set_label_text_not_implemented uses red
	/// instead.
	/// </summary>
	public static void set_static_label_text_by_dev_string(UILabel p_label, string p_dev_string)
	{
		p_label.color = Color.magenta;
		p_label.fontStyle = FontStyle.BoldAndItalic;
		p_label.text = p_dev_string;
	}

	public static void set_label_text_not_implemented(UILabel p_label, string p_dev_string)
	{
		p_label.color = Color.red;
		p_label.fontStyle = FontStyle.BoldAndItalic;
		p_label.text = p_dev_string;
	}
}
