// Stand-in for Unity's Application, Screen, Input, Time and Debug: a simulated Android phone (offline, 720x1280, 60 frames a second); plain, only what src/ uses.
using System;

namespace UnityEngine
{
	public static class Application
	{
		static readonly string[] s_languageCodes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sh sk sl es sv th tr uk vi".Split(' ');

		public static string persistentDataPath { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.1.4"; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				string locale = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(locale)) locale = Environment.GetEnvironmentVariable("LANG") ?? "";
				string[] parts = locale.Split('.')[0].Split('_');
				if (parts[0] == "zh") return parts.Length > 1 && (parts[1] == "TW" || parts[1] == "HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				int index = Array.IndexOf(s_languageCodes, parts[0]);
				return index < 0 ? SystemLanguage.English : (SystemLanguage)index;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

		static bool s_quitCancelled;

		// as on the phone, the player ends after OnApplicationQuit unless a behaviour cancelled the quit during it
		public static void Quit()
		{
			Console.WriteLine("quit");
			s_quitCancelled = false;
			Engine.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			if (!s_quitCancelled) Environment.Exit(0);
		}

		public static void CancelQuit() { s_quitCancelled = true; }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish,
		Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum KeyCode { None = 0, Escape = 27, C = 99 }

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		public static bool anyKey { get { return Engine.s_keys.Count > 0; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_keys.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return (float)Engine.s_time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}
