// Stand-in for the AppLovin SDK (AppLovin): ads load at once; its events reach the listener object by SendMessage("onAppLovinEventReceived").
using System;
using UnityEngine;

public static class AppLovin
{
	static string s_listener;
	static bool s_interLoaded, s_rewardedLoaded;

	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { s_listener = gameObjectName; }

	static void Send(string strEvent)
	{
		GameObject.Find(s_listener).SendMessage("onAppLovinEventReceived", strEvent);
	}

	public static void PreloadInterstitial() { s_interLoaded = true; Send("LOADEDINTER"); }
	public static bool HasPreloadedInterstitial() { return s_interLoaded; }

	public static void ShowInterstitial()
	{
		if (!s_interLoaded) return;
		s_interLoaded = false;
		Console.WriteLine("ad: applovin interstitial");
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	public static void LoadRewardedInterstitial() { s_rewardedLoaded = true; Send("LOADEDREWARDED"); }
	public static bool IsIncentInterstitialReady() { return s_rewardedLoaded; }

	public static void ShowRewardedInterstitial()
	{
		if (!s_rewardedLoaded) return;
		s_rewardedLoaded = false;
		Console.WriteLine("ad: applovin rewarded");
		Send("DISPLAYEDREWARDED");
		Send("REWARDAPPROVEDINFO");
		Send("HIDDENREWARDED");
	}
}
