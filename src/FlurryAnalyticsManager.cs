/*
 * Starts an analytics session with full logging, passing the iOS and Android keys from the plugin
 * settings; Init does the whole setup.
 */
using UnityEngine;
using FlurryAnalytics;

public class FlurryAnalyticsManager : Singleton<FlurryAnalyticsManager>
{
	private IAnalytics service;
	
	public void Init(){
		service = MonoSingleton<Flurry>.Instance;
		service.SetLogLevel( LogLevel.All);
		
		service.StartSession(Singleton<TableManager>.Instance.plugin.pluginSetting.flurryIOSKey, Singleton<TableManager>.Instance.plugin.pluginSetting.flurryAndroidKey);
	}
}
