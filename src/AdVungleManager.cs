/*
 * Wraps the Vungle SDK for one rewarded placement and one interstitial placement, both taken from
 * the plugin settings. Init sets up the SDK and loads both placements once initialization reports
 * back. ShowResult handles each finished ad: it reports the result and reloads the placement that
 * just played. AdManager reads readiness through isReadyShow and sets the result action.
 */
using UnityEngine;

public class AdVungleManager : MonoBehaviour
{
	private UnityEngine.Events.UnityAction m_actionCompleteInter;
	private UnityEngine.Events.UnityAction <bool> m_action_show_result;

	string app_id;
	/// <summary>
	/// Index 0 is the rewarded placement and index 1 the interstitial, so the settings must supply
	/// at least two IDs.
	/// </summary>
	string[] placementIds;
	
	public void SetIds(){
		app_id = Singleton<TableManager>.Instance.plugin.pluginSetting.Vungle_Adroid_App_ID;
		placementIds = Singleton<TableManager>.Instance.plugin.pluginSetting.Vungle_Placement_Android_IDs;
	}
	
	public void Init(){
		SetIds();
	
		Vungle.setLogEnable(true);
		Vungle.init(app_id, placementIds);

		Vungle.onAdFinishedEvent += ShowResult;
		Vungle.onInitializeEvent += () => { 
			LoadAD(true);
			LoadAD(false);
		};
		Vungle.onLogEvent += (string str) =>
		{
			Debug.Log("Vungle = " + str);
		};
	}

	public void SetShowResultAction(UnityEngine.Events.UnityAction <bool> action_show_result){
		m_action_show_result = action_show_result;
	}

	public void LoadAD(bool isReward){
		if(isReward){
			Vungle.loadAd(placementIds[0]);
		}else{
			Vungle.loadAd(placementIds[1]);
		}
	}

	public bool isReadyShow(bool isReward){
		if(isReward){
        	return Vungle.isAdvertAvailable(placementIds[0]);
		}else{
			return Vungle.isAdvertAvailable(placementIds[1]);
		}
    }

	public void ShowAd(){
        Vungle.playAd(placementIds[0]);
    }

	public void ShowInterstitial(UnityEngine.Events.UnityAction actionCompleteInter){
		m_actionCompleteInter = actionCompleteInter;

        Vungle.playAd(placementIds[1]);
    }

	private void ShowResult(string str, AdFinishedEventArgs result ){
		Debug.Log("str = " + str);
		if( m_action_show_result != null){
			// Runs for every finished ad, the interstitial included, and passes whether the view
			// was completed.
			m_action_show_result( result.IsCompletedView);
		}
		if(str.Equals(placementIds[0])){
			LoadAD(true);
		}
		if(str.Equals(placementIds[1])){
			if(m_actionCompleteInter != null){
				m_actionCompleteInter();
			}
			// Cleared after one call so that a later finish of this placement cannot rerun an old
			// callback.
			m_actionCompleteInter = null;
			LoadAD(false);
		}
	}
	
	/// <summary>
	/// Forwards app pause and resume to the SDK.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
        if(pauseStatus) {
            Vungle.onPause();
        }
        else {
            Vungle.onResume();
        }
    }
}
