// Stand-in for the game engine's platform services: Input (no device), Screen, Application, Debug, PlayerPrefs (a file) and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds: there are no touches."); }
		/// <summary>
		/// Every axis reads 0 and every button false here, whatever the name; Unity reads the input
		/// devices and throws an ArgumentException for a name the input settings do not define.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		public static bool GetButton(string buttonName) { return false; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		/// <summary>
		/// The fullscreen flag is ignored and the new size shows at once, whereas Unity applies a
		/// resolution change at the end of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13 }

	public enum SystemLanguage
	{
		Arabic, Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Hindi, Indonesian, Japanese, Korean,
		Portuguese, Russian, Spanish, Tamil, Thai, Turkish, Vietnamese
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
		{
			{ "ar", SystemLanguage.Arabic }, { "de", SystemLanguage.German }, { "en", SystemLanguage.English }, { "es", SystemLanguage.Spanish },
			{ "fr", SystemLanguage.French }, { "hi", SystemLanguage.Hindi }, { "id", SystemLanguage.Indonesian }, { "ja", SystemLanguage.Japanese },
			{ "ko", SystemLanguage.Korean }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian }, { "ta", SystemLanguage.Tamil },
			{ "th", SystemLanguage.Thai }, { "tr", SystemLanguage.Turkish }, { "vi", SystemLanguage.Vietnamese }
		};

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				return languages.TryGetValue(c.TwoLetterISOLanguageName, out SystemLanguage l) ? l : SystemLanguage.English;
			}
		}
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static void Quit() { Engine.quitRequested = true; }
		/// <summary>
		/// Only logs the URL here; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	// Kept in the file named by GAME_PLAYERPREFS (default: game-playerprefs.txt in the temp folder), one "kind<TAB>key<TAB>value" a line.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> Prefs { get { if (prefs == null) Load(); return prefs; } }
		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("GAME_PLAYERPREFS") is string p && p != "" ? p : Path.Combine(Path.GetTempPath(), "game-playerprefs.txt"); }
		}

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), v = Unescape(f[2]);
				if (f[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) prefs[key] = i;
				else if (f[0] == "s") prefs[key] = v;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var p in Prefs)
			{
				string kind = p.Value is int ? "i" : "s";
				sb.Append(kind).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each set rewrites the whole file straight away, whereas Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Prefs[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}

	// Files under Resources/ beside the running program (.txt load as TextAsset); objects the host registers come first.
	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static void Register(string path, Object obj) { registered[path] = obj; }

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		public static Object Load(string path)
		{
			if (registered.TryGetValue(path, out Object o) && o) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
	}
}
