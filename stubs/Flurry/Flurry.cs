// Stand-in for Flurry Analytics (FlurryAnalytics: IAnalytics, Flurry, MonoSingleton<T>, LogLevel): a session start prints.
using System;
using UnityEngine;

namespace FlurryAnalytics
{
	public enum LogLevel { All = 2 }

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iOSApiKey, string androidApiKey);
	}

	public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T s_instance;

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					s_instance = go.AddComponent<T>();
				}
				return s_instance;
			}
		}
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public void SetLogLevel(LogLevel level) { }

		public void StartSession(string iOSApiKey, string androidApiKey)
		{
			Console.WriteLine($"flurry: session started {androidApiKey}");
		}
	}
}
