// Stand-in for UnityEngine.Object: the base of everything the engine owns, with Unity's
// "a destroyed object equals null" rule, Instantiate (a copy of the object's hierarchy and
// its components' serialized fields) and Destroy (taking effect at the end of the frame).
using System;

namespace UnityEngine
{
	public class Object
	{
		static int s_next_id;
		internal bool m_destroyed, m_dying;
		internal bool m_dont_destroy_on_load;
		int m_id = ++s_next_id;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }

		// Alive: not destroyed (components also need their GameObject).
		internal virtual bool alive { get { return !m_destroyed; } }

		static bool is_null(Object o) { return ReferenceEquals(o, null) || !o.alive; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = is_null(a), bn = is_null(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !is_null(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && is_null(this); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return is_null(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		// Destroy takes effect at the end of the frame (or t seconds later).
		public static void Destroy(Object obj, float t = 0f) { if (!ReferenceEquals(obj, null)) EngineLoop.destroy_later(obj, t); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!ReferenceEquals(obj, null)) EngineLoop.destroy_now(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component c) target = c.gameObject;
			if (!ReferenceEquals(target, null)) target.m_dont_destroy_on_load = true;
		}

		public static Object Instantiate(Object original)
		{
			if (is_null(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.clone(original, null, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (is_null(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.clone(original, null, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// Instantiate of an asset (material, clip...): a copy of its values.
		internal Object clone_asset()
		{
			Object o = (Object)MemberwiseClone();
			o.m_id = ++s_next_id;
			o.name = name + "(Clone)";
			return o;
		}
	}
}
