// Stand-in for UnityEngine.GameObject: a named, tagged, layered holder of components with a
// Transform, active state (activeSelf / activeInHierarchy), component queries and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		// Every live GameObject, in creation order (the "scene").
		internal static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_active_self = true;
		int m_layer;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			s_all.Add(this);
			if (null != components)
				foreach (Type t in components)
					AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active_self; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; null != (object)t; t = t.m_parent)
					if (!t.m_gameObject.m_active_self) return false;
				return !m_destroyed;
			}
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } }
		public int layer
		{
			get { return m_layer; }
			set
			{
				if (value < 0 || value > 31) Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
				else m_layer = value;
			}
		}
		/// <summary>
		/// This stub accepts any string as a tag, and null becomes "Untagged", whereas Unity
		/// accepts only tags defined in the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value ?? "Untagged"; } }

		public void SetActive(bool value)
		{
			if (m_active_self == value || m_destroyed) return;
			bool was = activeInHierarchy;
			m_active_self = value;
			if (was != activeInHierarchy) EngineLoop.hierarchy_changed(this);
		}

		// ---- components ----
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return EngineLoop.add_component(this, type); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() { return convert<T>(collect(typeof(T), 0, true)); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { T[] a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default(T); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return convert<T>(collect(typeof(T), 1, includeInactive)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return collect(type, 1, includeInactive).ToArray(); }
		public T GetComponentInParent<T>() { List<Component> l = collect(typeof(T), -1, false); return l.Count > 0 ? (T)(object)l[0] : default(T); }

		static T[] convert<T>(List<Component> l)
		{
			T[] a = new T[l.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)l[i];
			return a;
		}

		// dir 0: this object; 1: this and its children, depth first; -1: this and its parents.
		internal List<Component> collect(Type type, int dir, bool include_inactive)
		{
			List<Component> l = new List<Component>();
			if (dir < 0)
			{
				for (Transform t = m_transform; null != (object)t; t = t.m_parent)
					if (include_inactive || t.m_gameObject.activeInHierarchy) t.m_gameObject.add_matching(type, l);
			}
			else if (dir == 0) add_matching(type, l);
			else collect_down(type, include_inactive, l);
			return l;
		}
		void collect_down(Type type, bool include_inactive, List<Component> l)
		{
			if (!include_inactive && !activeInHierarchy) return;
			add_matching(type, l);
			foreach (Transform c in m_transform.m_children.ToArray()) c.m_gameObject.collect_down(type, include_inactive, l);
		}
		void add_matching(Type type, List<Component> l)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) l.Add(c);
		}

		// ---- messages: every MonoBehaviour of the object with a method of that name ----
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { send(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { send(methodName, null, options); }

		void send(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in collect(typeof(MonoBehaviour), 0, false))
			{
				if (!c.m_gameObject.activeInHierarchy) continue;
				MethodInfo m = EngineLoop.find_method(c.GetType(), method, value);
				if (null == m) continue;
				received = true;
				EngineLoop.call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in s_all)
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.m_transform;
				int i = path.Length - 2;
				for (; i >= (rooted ? 1 : 0); i--)
				{
					t = t.m_parent;
					if (null == (object)t || t.m_gameObject.name != path[i]) break;
				}
				if (i < (rooted ? 1 : 0) && (!rooted || null == (object)t.m_parent)) return go;
			}
			return null;
		}
	}
}
