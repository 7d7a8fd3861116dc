// Stand-in for what Unity's Object.Instantiate does: copies a GameObject with its children and
// components; each script gets its serialized fields (public or [SerializeField]) copied the way
// Unity's serializer would, with references into the copied hierarchy pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags FIELDS = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static Object clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (null == (object)src) return original.clone_asset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			EngineLoop.s_cloning++;
			try
			{
				copy = copy_tree(src, map);
				copy.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
					if (p.Key is Component && !(p.Key is Transform))
						copy_fields(p.Key, p.Value, p.Key.GetType(), map, 0);
				Transform t = copy.m_transform;
				if (null != (object)parent) t.SetParent(parent, false);
				else
				{
					t.position = src.m_transform.position;
					t.rotation = src.m_transform.rotation;
				}
				if (null != position) t.position = position.Value;
				if (null != rotation) t.rotation = rotation.Value;
			}
			finally
			{
				EngineLoop.s_cloning--;
			}
			EngineLoop.woken_clone(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject copy_tree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			map[src] = g;
			g.m_active_self = src.m_active_self;
			g.layer = src.layer;
			g.tag = src.tag;
			Transform st = src.m_transform, gt = g.m_transform;
			map[st] = gt;
			gt.localPosition = st.localPosition;
			gt.localRotation = st.localRotation;
			gt.localScale = st.localScale;
			foreach (Component c in src.m_components)
				if (!(c is Transform) && !c.m_destroyed)
				{
					Component d = EngineLoop.attach(g, c.GetType());
					map[c] = d;
					if (c is Behaviour b) ((Behaviour)d).m_enabled = b.m_enabled;
				}
			foreach (Transform child in st.m_children)
			{
				Transform ct = copy_tree(child.m_gameObject, map).m_transform;
				ct.m_parent = gt;
				gt.m_children.Add(ct);
			}
			return g;
		}

		// The engine's own components keep all their values; scripts their serialized fields.
		static void copy_fields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; null != t && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly && null != t.Namespace && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(FIELDS))
				{
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
					object v;
					if (copy_value(f.GetValue(from), f.FieldType, map, depth, engine, out v)) f.SetValue(to, v);
				}
			}
		}

		static bool copy_value(object v, Type type, Dictionary<Object, Object> map, int depth, bool engine, out object result)
		{
			result = v;
			if (v is Object o)
			{
				Object copy;
				if (map.TryGetValue(o, out copy)) result = copy;
				return true;
			}
			if (engine) return true;
			bool list = type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
			if (!list && !serializable(type)) return false;
			// A null array, list or [Serializable] class value is copied as null; Unity's
			// serializer keeps no such nulls and would give the clone an empty array or list or a
			// newly built instance.
			if (null == v || type.IsValueType || type == typeof(string)) return true;
			// Unity serializes nested classes ten levels deep, but this stops sooner: a non-null
			// array, list or class value at depth 8 is not copied. The field or array that holds
			// it then keeps what the new object was built with.
			if (depth > 7) return false;
			if (v is Array a)
			{
				if (a.Rank != 1) return false;
				Type et = type.GetElementType();
				Array na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!copy_value(a.GetValue(i), et, map, depth + 1, false, out e)) return false;
					na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList nl = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e;
					if (!copy_value(item, et, map, depth + 1, false, out e)) return false;
					nl.Add(e);
				}
				result = nl;
				return true;
			}
			object n = null != type.GetConstructor(Type.EmptyTypes) ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			copy_fields(v, n, type, map, depth + 1);
			result = n;
			return true;
		}

		// Types Unity's serializer writes: its own structs and [Serializable] classes/structs.
		static bool serializable(Type type)
		{
			return typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)
				|| (type.IsValueType && type.Assembly == typeof(Object).Assembly)
				|| (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && type != typeof(object) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericType);
		}
	}
}
