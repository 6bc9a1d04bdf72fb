// Stands in for the Unity engine: Application, the player's settings and folders on this machine.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20,
		tvOS = 31
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application {
		private static string _dataPath;
		private static string _persistentDataPath;

		// The player settings' defaults: a project's settings are engine data, not in src/.
		private const string companyName = "DefaultCompany";
		private const string productName = "Game";

		public static string version {
			get { return "1.0"; }
		}

		public static string identifier {
			get { return "com." + companyName + "." + productName; }
		}

		public static RuntimePlatform platform {
			get {
				if (OperatingSystem.IsWindows()) {
					return RuntimePlatform.WindowsPlayer;
				}
				if (OperatingSystem.IsMacOS()) {
					return RuntimePlatform.OSXPlayer;
				}
				return RuntimePlatform.LinuxPlayer;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>The first folder named Assets found walking up from the current directory, else
		/// from the program's own folder.</summary>
		public static string dataPath {
			get {
				if (_dataPath == null) {
					_dataPath = FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory)
						?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
				}
				return _dataPath;
			}
		}

		private static string FindAssets(string start) {
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent) {
				string candidate = Path.Combine(dir.FullName, "Assets");
				if (Directory.Exists(candidate)) {
					return candidate;
				}
			}
			return null;
		}

		public static string streamingAssetsPath {
			get { return dataPath + "/StreamingAssets"; }
		}

		/// <summary>A folder under the user's home (where the Linux player keeps it), made on first use, the home
		/// folder too when it does not exist yet.</summary>
		public static string persistentDataPath {
			get {
				if (_persistentDataPath == null) {
					string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify);
					_persistentDataPath = Path.Combine(home, ".config", "unity3d", companyName, productName);
					Directory.CreateDirectory(_persistentDataPath);
				}
				return _persistentDataPath;
			}
		}

		/// <summary>The language of this machine's culture.</summary>
		public static SystemLanguage systemLanguage {
			get {
				CultureInfo culture = CultureInfo.CurrentUICulture;
				string lang = culture.TwoLetterISOLanguageName;
				if (lang == "zh") {
					string n = culture.Name;
					return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO")
						? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				}
				if (culture.Equals(CultureInfo.InvariantCulture) || lang == "iv") {
					return SystemLanguage.Unknown;
				}
				string english = new CultureInfo(lang).EnglishName;
				int cut = english.IndexOfAny(new[] { ' ', '(' });
				if (cut > 0) {
					english = english.Substring(0, cut);
				}
				SystemLanguage result;
				return Enum.TryParse(english, out result) ? result : SystemLanguage.Unknown;
			}
		}

		/// <summary>No browser here: the address is printed, and the player is away in the browser
		/// and back at the next frame, as a phone's player loses focus and pauses, then resumes and
		/// regains focus.</summary>
		public static void OpenURL(string url) {
			Console.WriteLine("Application.OpenURL: " + url);
			Engine.Broadcast("OnApplicationFocus", false);
			Engine.Broadcast("OnApplicationPause", true);
			EngineHost.Later(() => {
				Engine.Broadcast("OnApplicationPause", false);
				Engine.Broadcast("OnApplicationFocus", true);
			});
		}

		public static void Quit() {
			EngineHost.quitRequested = true;
		}
	}
}
