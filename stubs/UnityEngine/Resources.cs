// Stand-in for UnityEngine.Resources, TextAsset and AssetBundle. Resources.Load finds TextAssets
// in <AppContext.BaseDirectory>/Resources/<path>.bytes (or .txt/.xml/.json), and placeholder
// prefabs at Resources/<path>.prefab: a text file naming the game's component classes, one a
// line, giving a blank GameObject that carries them (an asset: not in the scene, never woken;
// Instantiate copies it). Anything else (textures, sounds, a prefab without placeholder...) is
// not there and gives null, as Unity does without the asset. Asset bundles load nothing.
using System;
using System.Collections.Generic;
using System.IO;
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
		// the named classes unwoken (as a prefab asset's scripts are).
		static GameObject load_prefab(string path)
		{
			GameObject go;
			if (s_prefabs.TryGetValue(path, out go)) return go;
			EngineLoop.s_cloning++;
			try
			{
				go = new GameObject(Path.GetFileName(path));
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
				{
					string name = line.Trim();
					if (0 == name.Length) continue;
					Type type = null;
					foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
						if (null != (type = a.GetType(name))) break;
					if (null == type) Debug.LogError("Placeholder prefab " + path + ": no class " + name);
					else go.AddComponent(type);
				}
			}
			finally
			{
				EngineLoop.s_cloning--;
			}
			GameObject.s_all.Remove(go);
			foreach (Component c in go.m_components)
				if (c is MonoBehaviour mb) EngineLoop.s_behaviours.Remove(mb);
			s_prefabs[path] = go;
			return go;
		}
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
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
