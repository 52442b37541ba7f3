// Stand-in for the Vungle SDK (Vungle, AdFinishedEventArgs): every placement is always loaded; playing one prints and completes it.
using System;
using System.Collections.Generic;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	static readonly List<string> s_placements = new List<string>();

	public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action onInitializeEvent;
	public static event Action<string> onLogEvent;

	public static void setLogEnable(bool enable) { }

	public static void init(string appId, string[] placements)
	{
		s_placements.AddRange(placements);
		onInitializeEvent?.Invoke();
	}

	public static void loadAd(string placementId) { }

	public static bool isAdvertAvailable(string placementId) { return s_placements.Contains(placementId); }

	public static void playAd(string placementId)
	{
		Console.WriteLine($"ad: vungle {placementId}");
		onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = true });
	}

	public static void onPause() { }
	public static void onResume() { }
}
