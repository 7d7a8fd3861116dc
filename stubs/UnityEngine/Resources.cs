// Stand-in for UnityEngine.Resources, TextAsset and AssetBundle. Resources.Load finds TextAssets
// in <AppContext.BaseDirectory>/Resources/<path>.bytes (or .txt/.xml/.json), and placeholder
// prefabs at Resources/<path>.prefab: a text file standing for the prefab asset's scripts and
// inspector wiring, one line each:
//   <class>            the prefab carries the class (the game's, NGUI's or the engine's);
//   <field>=<path>     the field of one of its classes gets the placeholder Resources/<path>.prefab:
//                      a prefab field (named pf.. or _pf..) the asset, any other a child copy of it
//                      named after its file (a nested prefab);
//   <field>=<class>    the field gets a component of the class on the prefab (a tween disabled,
//                      as the code plays it);
//   <field>=<count>    the list or array field gets that many empty slots.
// Then every unset public field of the named classes whose type is an NGUI widget, UIProgressBar,
// UIToggle, UIInput, GameObject or Transform gets a blank child named after the field (a list or
// array: one per empty slot, field0, field1.., a slot of a game class carrying it, wired the same
// way); a field whose type is one of the named classes gets that component; prefab fields and
// tweens stay unset unless a line sets them. Loaded, it is a GameObject named after the file, out
// of the scene, never woken; Instantiate copies it. Anything else (textures, sounds, a prefab
// without placeholder...) is not there and gives null, as Unity does without the asset. Asset
// bundles load nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true).ReadToEnd(); } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] s_extensions = { ".bytes", ".txt", ".xml", ".json" };
		static readonly Dictionary<string, TextAsset> s_loaded = new Dictionary<string, TextAsset>();
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

		internal static void reset() { s_loaded.Clear(); s_prefabs.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
				return load_prefab(path);
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			TextAsset asset;
			if (s_loaded.TryGetValue(path, out asset) && asset) return asset;
			foreach (string ext in s_extensions)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (!File.Exists(file)) continue;
				asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
				s_loaded[path] = asset;
				return asset;
			}
			return null;
		}
		// The placeholder prefab: a GameObject named after the file, out of the scene, carrying
		// the named classes unwoken (as a prefab asset's scripts are), wired as the top says.
		static GameObject load_prefab(string path)
		{
			GameObject go;
			if (s_prefabs.TryGetValue(path, out go)) return go;
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"));
			List<Component> named = new List<Component>();
			EngineLoop.s_cloning++;
			try
			{
				go = new GameObject(Path.GetFileName(path));
				foreach (string line in lines)
				{
					Type type = 0 == line.Trim().Length || line.Contains("=") ? null : find_class(path, line.Trim());
					if (null != type) named.Add(go.AddComponent(type));
				}
				foreach (string line in lines)
					if (line.Contains("="))
						wire(path, go, named, line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim());
				fill(go, named);
			}
			finally
			{
				EngineLoop.s_cloning--;
			}
			List<Transform> tree = new List<Transform> { go.transform };
			for (int i = 0; i < tree.Count; ++i)
			{
				tree.AddRange(tree[i].m_children);
				GameObject.s_all.Remove(tree[i].m_gameObject);
				foreach (Component c in tree[i].m_gameObject.m_components)
					if (c is MonoBehaviour mb) EngineLoop.s_behaviours.Remove(mb);
			}
			s_prefabs[path] = go;
			return go;
		}

		static Type find_class(string path, string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (null != a.GetType(name)) return a.GetType(name);
			Debug.LogError("Placeholder prefab " + path + ": no class " + name);
			return null;
		}

		// A line <field>=<path>, <class> or <count>.
		static void wire(string path, GameObject go, List<Component> named, string field, string value)
		{
			Component owner = named.Find(c => null != c.GetType().GetField(field));
			if (null == owner)
			{
				Debug.LogError("Placeholder prefab " + path + ": no field " + field);
				return;
			}
			FieldInfo f = owner.GetType().GetField(field);
			int count;
			if (int.TryParse(value, out count))
			{
				IList slots = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), count) : (IList)Activator.CreateInstance(f.FieldType);
				while (slots.Count < count) slots.Add(null);
				f.SetValue(owner, slots);
			}
			else if (value.Contains("/"))
			{
				GameObject other = load_prefab(value);
				if (!prefab_field(f))
				{
					other = (GameObject)Cloner.clone(other, go.transform, null, null);
					other.name = Path.GetFileName(value);
				}
				f.SetValue(owner, typeof(GameObject) == f.FieldType ? other : (object)other.GetComponent(f.FieldType));
			}
			else
			{
				Component c = go.AddComponent(find_class(path, value));
				if (c is UITweener) ((UITweener)c).enabled = false;
				f.SetValue(owner, c);
			}
		}

		static bool prefab_field(FieldInfo f)
		{
			return f.Name.StartsWith("pf") || f.Name.StartsWith("_pf");
		}

		static bool widget(Type t)
		{
			return typeof(UIWidget).IsAssignableFrom(t) || typeof(UIProgressBar).IsAssignableFrom(t) || typeof(UIToggle).IsAssignableFrom(t)
				|| typeof(UIInput).IsAssignableFrom(t) || typeof(GameObject) == t || typeof(Transform) == t;
		}

		// The inspector's wiring of the named classes' unset fields (see the top).
		static void fill(GameObject go, List<Component> named)
		{
			foreach (Component c in named)
				for (Type t = c.GetType(); c is MonoBehaviour && typeof(MonoBehaviour) != t; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
					{
						if (prefab_field(f) || typeof(UITweener).IsAssignableFrom(f.FieldType)) continue;
						Type slot = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType && typeof(List<>) == f.FieldType.GetGenericTypeDefinition() ? f.FieldType.GetGenericArguments()[0] : null;
						if (null != slot && f.GetValue(c) is IList slots && (widget(slot) || typeof(MonoBehaviour).IsAssignableFrom(slot)))
						{
							for (int i = 0; i < slots.Count; ++i)
								if (!(slots[i] as Object)) slots[i] = child(go, f.Name + i, slot);
						}
						else if (typeof(Object).IsAssignableFrom(f.FieldType) && !(f.GetValue(c) as Object))
						{
							Component own = named.Find(o => o.GetType() == f.FieldType);
							if (null != own) f.SetValue(c, own);
							else if (widget(f.FieldType)) f.SetValue(c, child(go, f.Name, f.FieldType));
						}
					}
		}

		static object child(GameObject parent, string name, Type type)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			if (typeof(GameObject) == type) return go;
			if (typeof(Transform) == type) return go.transform;
			Component c = go.AddComponent(type);
			if (!widget(type)) fill(go, new List<Component> { c });
			return c;
		}
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }
	}

	public class AssetBundle : Object
	{
		internal AssetBundle() { }
		public Object LoadAsset(string name) { return null; }
		public Object LoadAsset(string name, Type type) { return null; }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
