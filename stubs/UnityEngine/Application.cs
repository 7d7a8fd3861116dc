// Stand-in for UnityEngine.Application, SystemInfo, Screen, LayerMask and the legacy Network.player:
// facts about the running player. There are no scene files, so LoadLevel* logs that and completes.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		static int s_target_frame_rate = -1;
		// Test hook: the platform a test plays on (a store's device, say); null is this machine's.
		public static RuntimePlatform? test_platform;
		internal static void reset() { s_target_frame_rate = -1; test_platform = null; }

		/// <summary>
		/// Unity closes the player on Quit; here it only sets a flag, which EngineLoop.Run reads
		/// before it starts another frame.
		/// </summary>
		public static void Quit() { EngineLoop.quit_requested = true; }

		public static RuntimePlatform platform
		{
			get
			{
				if (null != test_platform) return test_platform.Value;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
				if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// UNITY_PERSISTENT_DATA_PATH overrides the default <AppContext.BaseDirectory>/persistent.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				// Unity's default lies under the user's profile, in folders named for the company
				// and product; here it sits beside the program.
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "persistent");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		/// <summary>
		/// Unity gives the player's data folder; this gives the program's own base directory, with
		/// any trailing separator removed.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static int targetFrameRate { get { return s_target_frame_rate; } set { s_target_frame_rate = value; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.Name.StartsWith("zh")) return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				switch (c.TwoLetterISOLanguageName)
				{
					case "af": return SystemLanguage.Afrikaans; case "ar": return SystemLanguage.Arabic; case "eu": return SystemLanguage.Basque;
					case "be": return SystemLanguage.Belarusian; case "bg": return SystemLanguage.Bulgarian; case "ca": return SystemLanguage.Catalan;
					case "cs": return SystemLanguage.Czech; case "da": return SystemLanguage.Danish; case "nl": return SystemLanguage.Dutch;
					case "en": case "iv": return SystemLanguage.English; case "et": return SystemLanguage.Estonian; case "fo": return SystemLanguage.Faroese;
					case "fi": return SystemLanguage.Finnish; case "fr": return SystemLanguage.French; case "de": return SystemLanguage.German;
					case "el": return SystemLanguage.Greek; case "he": return SystemLanguage.Hebrew; case "hu": return SystemLanguage.Hungarian;
					case "is": return SystemLanguage.Icelandic; case "id": return SystemLanguage.Indonesian; case "it": return SystemLanguage.Italian;
					case "ja": return SystemLanguage.Japanese; case "ko": return SystemLanguage.Korean; case "lv": return SystemLanguage.Latvian;
					case "lt": return SystemLanguage.Lithuanian; case "nb": case "nn": case "no": return SystemLanguage.Norwegian;
					case "pl": return SystemLanguage.Polish; case "pt": return SystemLanguage.Portuguese; case "ro": return SystemLanguage.Romanian;
					case "ru": return SystemLanguage.Russian; case "hr": case "sr": case "bs": return SystemLanguage.SerboCroatian;
					case "sk": return SystemLanguage.Slovak; case "sl": return SystemLanguage.Slovenian; case "es": return SystemLanguage.Spanish;
					case "sv": return SystemLanguage.Swedish; case "th": return SystemLanguage.Thai; case "tr": return SystemLanguage.Turkish;
					case "uk": return SystemLanguage.Ukrainian; case "vi": return SystemLanguage.Vietnamese;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>
		/// Unity opens the URL in the system's browser; here it is only logged.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		public static void LoadLevel(string name) { no_scene(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { no_scene(levelName); return new AsyncOperation(false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { no_scene(levelName); return new AsyncOperation(false); }
		static void no_scene(string name)
		{
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings (this player has no scene files).");
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Unity reports the hardware model; this gives the OS architecture followed by the machine
		/// name.
		/// </summary>
		public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + Environment.MachineName; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		// A stable id of this machine (and user), as Unity hashes the hardware.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 1280 and 720, whatever the display; Unity reports the
		/// current screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	// The project's layer names live in its TagManager asset, which is not here: each new name
	// gets the next free user layer (8..31) on first use; built-in layers keep their numbers.
	public struct LayerMask
	{
		static readonly string[] s_names = new string[32];
		static LayerMask()
		{
			s_names[0] = "Default"; s_names[1] = "TransparentFX"; s_names[2] = "Ignore Raycast"; s_names[4] = "Water"; s_names[5] = "UI";
		}

		public static int NameToLayer(string layerName)
		{
			lock (s_names)
			{
				int i = Array.IndexOf(s_names, layerName);
				if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
				for (i = 8; i < 32; i++)
					if (null == s_names[i]) { s_names[i] = layerName; return i; }
				return -1;
			}
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_names[layer] ?? "" : ""; }
	}

	public sealed class NetworkPlayer
	{
		// The stand-in player talks to servers on this machine.
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
	}
}
