// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in a file (PlayerPrefs.txt) under
// Application.persistentDataPath; read on first use, written by Save (Unity also saves on quit).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Only int and string values are kept here. Unity also has GetFloat, SetFloat, HasKey,
	/// DeleteKey and DeleteAll, and code written against this stub cannot call them.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// One line a key: type letter, tab, key, tab, value (keys and strings with \, tab, newline escaped).
		static Dictionary<string, object> prefs
		{
			get
			{
				if (null != s_prefs) return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string key = unescape(f[1]), v = unescape(f[2]);
						if (f[0] == "i") s_prefs[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else s_prefs[key] = v;
					}
				return s_prefs;
			}
		}

		static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		internal static void reset() { s_prefs = null; }

		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> p in prefs)
			{
				string v = System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				b.Append(p.Value is int ? "i" : "s").Append('\t').Append(escape(p.Key)).Append('\t').Append(escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, b.ToString(), new UTF8Encoding(false));
		}
	}
}
