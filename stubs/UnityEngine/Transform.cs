// Stand-in for UnityEngine.Transform: position, rotation and scale relative to a parent, kept
// consistent through the parent chain, and the children (GetChild, Find by path, foreach).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only Self is named here, while Unity also has World, value 0. Rotate treats any value other
	/// than Self as world axes.
	/// </summary>
	public enum Space { Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		Vector3 m_local_position;
		Quaternion m_local_rotation = Quaternion.identity;
		Vector3 m_local_scale = Vector3.one;

		internal Transform() { }

		public Vector3 localPosition { get { return m_local_position; } set { m_local_position = value; } }
		public Quaternion localRotation { get { return m_local_rotation; } set { m_local_rotation = value; } }
		public Vector3 localScale { get { return m_local_scale; } set { m_local_scale = value; } }

		public Vector3 position
		{
			get { return null == (object)m_parent ? m_local_position : m_parent.TransformPoint(m_local_position); }
			set { m_local_position = null == (object)m_parent ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return null == (object)m_parent ? m_local_rotation : m_parent.rotation * m_local_rotation; }
			set { m_local_rotation = null == (object)m_parent ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This multiplies the scales axis by axis, ignoring rotation, whereas Unity takes
		/// lossyScale from the whole world matrix. For example, a child turned 90 degrees about z
		/// under a parent scaled (2, 1, 1) gets an x of 2 here but 1 in Unity.
		/// </summary>
		public Vector3 lossyScale { get { return null == (object)m_parent ? m_local_scale : Vector3.Scale(m_parent.lossyScale, m_local_scale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = m_local_position + m_local_rotation * Vector3.Scale(m_local_scale, p);
			return null == (object)m_parent ? v : m_parent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (null != (object)m_parent) p = m_parent.InverseTransformPoint(p);
			return Vector3.Scale(inverse(m_local_scale), Quaternion.Inverse(m_local_rotation) * (p - m_local_position));
		}
		static Vector3 inverse(Vector3 s) { return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z); }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_local_rotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) localRotation = m_local_rotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}

		// ---- hierarchy ----
		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent == m_parent) return;
			for (Transform t = parent; null != (object)t; t = t.m_parent)
				if (t == this) { Debug.LogError("Cannot set the parent of " + name + " to itself or one of its children"); return; }
			bool was_active = m_gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (null != (object)m_parent) m_parent.m_children.Remove(this);
			m_parent = parent;
			if (null != (object)parent) parent.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_local_scale = null == (object)parent ? scale : Vector3.Scale(scale, inverse(parent.lossyScale));
			}
			if (was_active != m_gameObject.activeInHierarchy) EngineLoop.hierarchy_changed(m_gameObject);
		}

		// "a/b/c": a child named a, its child b, its child c (inactive ones included).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_children)
					if (c.m_gameObject.name == part) { found = c; break; }
				if (null == (object)found) return null;
				t = found;
			}
			return t;
		}

		// Unity walks the children by index, live.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_children.Count; i++)
				yield return m_children[i];
		}
	}
}
