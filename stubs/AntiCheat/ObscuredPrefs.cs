// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: keeps its values in UnityEngine.PlayerPrefs as they are
// (nothing is encrypted).
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static string GetString(string key)
		{
			return UnityEngine.PlayerPrefs.GetString(key);
		}

		public static void SetString(string key, string value)
		{
			UnityEngine.PlayerPrefs.SetString(key, value);
		}

		public static void Save()
		{
			UnityEngine.PlayerPrefs.Save();
		}
	}
}
