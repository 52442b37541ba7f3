/*
 * Wraps the AppLovin SDK for one interstitial and one rewarded ad, and reports outcomes from the
 * SDK event strings received in onAppLovinEventReceived. Each ad is reloaded as soon as its hidden
 * event arrives, so one stays ready for the next call.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ApplovinManager : MonoBehaviour
{
	private UnityEngine.Events.UnityAction m_actionCompleteInter;
	private UnityEngine.Events.UnityAction <bool> m_action_show_result;
	
	public void Init(){
		AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener( "ApplovinManager");   
        AppLovin.LoadRewardedInterstitial(); 
		AppLovin.PreloadInterstitial();
	}

	public void SetShowResultAction(UnityEngine.Events.UnityAction <bool> action_show_result){
		m_action_show_result = action_show_result;
	}
	
	public bool IsInterstitialLoaded(){
		return AppLovin.HasPreloadedInterstitial();
	}
	
	public void ShowInterstitial(UnityEngine.Events.UnityAction actionCompleteInter){
		
		m_actionCompleteInter = actionCompleteInter;
		AppLovin.ShowInterstitial();
	}

	public bool isReadyShow(){
		return AppLovin.IsIncentInterstitialReady();
	}

	public void ShowAd(){
		AppLovin.ShowRewardedInterstitial();
	}

	/// <summary>
	/// Events are matched by substring in this order, so a string that contains several keys takes
	/// the first matching branch.
	/// </summary>
	void onAppLovinEventReceived(string strEvent)
	{
		if(strEvent.Contains("DISPLAYEDINTER")){

		}else if(strEvent.Contains("HIDDENINTER")){
			if(m_actionCompleteInter != null){
				m_actionCompleteInter();
			}
			m_actionCompleteInter = null;
			AppLovin.PreloadInterstitial();
		}else if(strEvent.Contains("LOADEDINTER") || strEvent.Contains("LOADINTERFAILED")){

		}else if(strEvent.Contains("REWARDAPPROVEDINFO")){
			if( m_action_show_result != null){
				// Only an approved reward is reported here, and always as true; no branch reports
				// false.
				m_action_show_result(true);
			}
		}else if(strEvent.Contains("LOADEDREWARDED") || strEvent.Contains("LOADREWARDEDFAILED")){

		}else if(strEvent.Contains("HIDDENREWARDED")){
			AppLovin.LoadRewardedInterstitial();
		}
	}
}
