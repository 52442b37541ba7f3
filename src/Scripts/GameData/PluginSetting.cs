using UnityEngine;

public class PluginSetting : ScriptableObject
{
	public string admobBannerID;
	public string Admob_Big_Banner_ID;
	public string Admob_Interstitial_ID;

	public string Vungle_Adroid_App_ID;
	public string[] Vungle_Placement_Android_IDs;

	public string flurryIOSKey;
	public string flurryAndroidKey;
}
