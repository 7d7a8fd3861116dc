// Stand-in for PreviewLabs' PlayerPrefs: string and bool values kept in memory, read from and written (on Flush)
// to a JSON file under UnityEngine.Application.persistentDataPath (read again when that path changes).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private const string FileName = "PreviewLabsPlayerPrefs.json";

		private static Dictionary<string, object> values;
		private static string valuesPath;

		private static string FilePath
		{
			get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (null == values || valuesPath != FilePath)
				{
					values = new Dictionary<string, object>();
					valuesPath = FilePath;
					if (File.Exists(FilePath))
					{
						Dictionary<string, JsonElement> saved = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
						foreach (KeyValuePair<string, JsonElement> pair in saved)
						{
							// Only strings and bools come back; other entries are dropped, though
							// PreviewLabs' class also stores ints and floats.
							if (JsonValueKind.String == pair.Value.ValueKind)
								values[pair.Key] = pair.Value.GetString();
							else if (JsonValueKind.True == pair.Value.ValueKind || JsonValueKind.False == pair.Value.ValueKind)
								values[pair.Key] = pair.Value.GetBoolean();
						}
					}
				}
				return values;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) ? (string)value : defaultValue;
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) ? (bool)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void SetBool(string key, bool value)
		{
			Values[key] = value;
		}

		public static void Flush()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
