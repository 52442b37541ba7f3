/*
 * Routes every ad request in the game to three networks: Admob for banners and interstitials, and
 * Vungle and AppLovin for interstitials and rewarded video. Init builds the three network wrappers
 * once and points the Vungle and AppLovin reward results at RewardedResult, which forwards them to
 * the single action set by SetShowResultAction. Interstitial and rewarded requests walk the
 * mediation order in DataManager's gameboost data and use the first network that reports an ad
 * ready. A stage-clear counter decides when an interstitial is due, and it is reset only when one
 * is actually shown.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager
{
	/// <summary>
	/// Created lazily on first access to Instance; Init must still be called before any show or
	/// hide method, since the network fields stay null until then.
	/// </summary>
	private static AdManager instance;

	public static AdManager Instance{
		get{ 
			if( instance == null){
				instance = new AdManager();
			}

			return instance;
		}
	}

	private AdmobManager admob;
	private AdVungleManager advungle;
	private ApplovinManager applovin;

	/// <summary>
	/// Set to true whenever an interstitial or rewarded request goes through its mediation loop,
	/// even if no ad was shown; nothing in this class clears it.
	/// </summary>
	public bool isNotShowPauseAd{ get; set; }

	/// <summary>
	/// Counts stage clears since the last interstitial that actually showed; IsShowInterstitial
	/// compares it against adshowplaycount.
	/// </summary>
	public int m_interstitial_stage_clear_count{ get; set; }

	public void Init(){
		admob = new AdmobManager();

		// Vungle and AppLovin need MonoBehaviour hosts, so each gets its own GameObject that is
		// kept across scene loads; Admob is a plain object.
		GameObject go_vungle = new GameObject("Vungle");
		Object.DontDestroyOnLoad(go_vungle);
		advungle = go_vungle.AddComponent<AdVungleManager>();

		// Keep this name equal to the string passed to SetUnityAdListener in ApplovinManager.Init,
		// which names the object that receives AppLovin events.
		GameObject go_applovin = new GameObject("ApplovinManager");
		Object.DontDestroyOnLoad(go_applovin);
		applovin = go_applovin.AddComponent<ApplovinManager>();

		admob.Init();
		advungle.Init();
		applovin.Init();

		// Both networks report rewarded outcomes into RewardedResult, so callers subscribe once
		// through SetShowResultAction whichever network plays.
		applovin.SetShowResultAction( RewardedResult);
		advungle.SetShowResultAction( RewardedResult);
	}

	/// <summary>
	/// Only the Admob banners and interstitial are destroyed; the Vungle and AppLovin objects stay
	/// alive.
	/// </summary>
	public void Release(){
		admob.Release ();
	}
	
	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Banner Ad ///////////////////////////////////
	//////////////////////////////////////////////////////////////////////////

	public void ShowBanner(){
		// With ads removed, the banner is not shown at all; hiding a banner stays unconditional.
		if(Singleton<DataManager>.Instance.isRemoveAD){
			return;
		}

		admob.ShowBanner ();
	}

	public void HideBanner(){
		admob.HideBanner();
	}
	
	public void ShowBicBanner(){
		if(Singleton<DataManager>.Instance.isRemoveAD){
			return;
		}
		admob.ShowBicBanner();
	}
	
	public void HideBicBanner(){
		admob.HideBicBanner();
	}

	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Interstitial Ad /////////////////////////////
	//////////////////////////////////////////////////////////////////////////
	public void ShowInterstitial(UnityEngine.Events.UnityAction onComplete){
		// With ads removed, the caller still gets its completion callback at once, so any flow
		// that waits on it carries on.
		if(Singleton<DataManager>.Instance.isRemoveAD){
			if(onComplete != null){
				onComplete();
			}
			return;
		}
		
		bool t_isShow = false;
		// mediationArray is a priority list: the first network in it with a loaded ad shows, and
		// the loop stops. For example, with [VUNGLE, ADMOB], if Vungle is not ready and Admob is
		// loaded, Admob shows. Entries of any other type are skipped. When an ad shows, onComplete
		// is handed to that network and runs when the ad closes.
		for(int i = 0; i < Singleton<DataManager>.Instance.gameboost.gameboostData.mediationArray.Length; i++){
			if(Singleton<DataManager>.Instance.gameboost.gameboostData.mediationArray[i] == GAMEBOOST_AD_TYPE.APPLOVIN){
				if(applovin.IsInterstitialLoaded()){
					applovin.ShowInterstitial( onComplete);
					InitInterstitialCondition();
					t_isShow = true;
					break;
				}
			}else if(Singleton<DataManager>.Instance.gameboost.gameboostData.mediationArray[i] == GAMEBOOST_AD_TYPE.VUNGLE){
				if(advungle.isReadyShow(false)){
					advungle.ShowInterstitial( onComplete);
					InitInterstitialCondition();
					t_isShow = true;
					break;
				}
			}else if(Singleton<DataManager>.Instance.gameboost.gameboostData.mediationArray[i] == GAMEBOOST_AD_TYPE.ADMOB){
				if(admob.IsInterstitialLoaded()){
					admob.ShowInterstitial( onComplete);
					InitInterstitialCondition();
					t_isShow = true;
					break;
				}
			}
		}
		
		// No network had an ad ready, so completion is reported at once instead of after an ad.
		if(t_isShow == false && onComplete != null){
			onComplete();
		}
		
		isNotShowPauseAd = true;
	}

	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Rewarded Video Ad ///////////////////////////
	//////////////////////////////////////////////////////////////////////////
	public bool IsShowRewarded(){
		// Checks only the Vungle rewarded placement and AppLovin, whatever the order in
		// videomediArray.
		bool isShow = false;

		if(advungle.isReadyShow(true) || applovin.isReadyShow()){
			isShow = true;
		}

		return isShow;
	}

	public void ShowRewarded(){
		isNotShowPauseAd = true;

		bool t_isShow = false;
		// Uses the same first-ready-wins walk as ShowInterstitial but over videomediArray, and
		// only APPLOVIN and VUNGLE entries can play; the outcome arrives later through
		// RewardedResult.
		for(int i = 0; i < Singleton<DataManager>.Instance.gameboost.gameboostData.videomediArray.Length; i++){
			if(Singleton<DataManager>.Instance.gameboost.gameboostData.videomediArray[i] == GAMEBOOST_AD_TYPE.APPLOVIN){
				if(applovin.isReadyShow()){
					applovin.ShowAd();
					t_isShow = true;
					break;
				}
			}else if(Singleton<DataManager>.Instance.gameboost.gameboostData.videomediArray[i] == GAMEBOOST_AD_TYPE.VUNGLE){
				if(advungle.isReadyShow(true)){
					advungle.ShowAd();
					t_isShow = true;
					break;
				}
			}		
		}

		// Nothing could play, so the subscriber is told right away that the reward failed.
		if(t_isShow == false){
			if(m_action_show_result != null){
				m_action_show_result(false);
			}
		}
	}

	/// <summary>
	/// Holds a single subscriber for rewarded outcomes; SetShowResultAction replaces any earlier
	/// one.
	/// </summary>
	private UnityEngine.Events.UnityAction <bool> m_action_show_result;


	public void SetShowResultAction(UnityEngine.Events.UnityAction <bool> action_show_result){
		m_action_show_result = action_show_result;
	}
	void RewardedResult(bool isSuccess){
		if( m_action_show_result != null){
			m_action_show_result( isSuccess);
		}
	}

	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Condition Click /////////////////////////////
	//////////////////////////////////////////////////////////////////////////
	public void AddConditionAd_StageClear(){
		m_interstitial_stage_clear_count++;
	}

	public bool IsShowInterstitial(){
		// For example, with adshowplaycount 3 this turns true after the third
		// AddConditionAd_StageClear and stays true until an interstitial is shown and
		// InitInterstitialCondition resets the count to 0.
		return m_interstitial_stage_clear_count >=Singleton<DataManager>.Instance.gameboost.gameboostData.adshowplaycount;
	}

	private void InitInterstitialCondition(){
		m_interstitial_stage_clear_count = 0;
	}
}
