using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// A plain class rather than a MonoBehaviour, created and owned by AdManager.
/// </summary>
public class AdmobManager
{
	private BannerView banner, big_banner;
	private InterstitialAd interstitial;
	
	private string banner_id;
	private string big_banner_id;
	private string interstitial_id;

	private UnityEngine.Events.UnityAction m_actionCompleteInter;

	/// <summary>
	/// Builds a new request on every access.
	/// </summary>
	private AdRequest adRequest{
		get{ 
			var request = new AdRequest.Builder();
			return request.Build();
		}
	}
	
	// =======================================================================
	public void SetIds(){
		banner_id = Singleton<TableManager>.Instance.plugin.pluginSetting.admobBannerID;
		big_banner_id = Singleton<TableManager>.Instance.plugin.pluginSetting.Admob_Big_Banner_ID;
		interstitial_id = Singleton<TableManager>.Instance.plugin.pluginSetting.Admob_Interstitial_ID;
	}
	
	public void Init(){
		// IDs must be read before the views are constructed, because each view takes its ID at
		// creation.
		SetIds();
			
		//배너 쓰실 때 초기화해서 쓰셔야됩니다...
		//배너는 인스턴스 생성시 바로 화면에 보이지 않으니 ShowBanner함수 호출하셔서 보여주시면돼요
		banner = new BannerView(banner_id, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(adRequest);
		// Banners load right away but stay hidden until ShowBanner or ShowBicBanner is called.
		banner.Hide();
 
		big_banner = new BannerView(big_banner_id, new AdSize(320, 215), AdPosition.Bottom);
		big_banner.LoadAd(adRequest);
		big_banner.Hide();
 
 
 		//전면광고 로드하기
		interstitial = new InterstitialAd(interstitial_id);
		LoadInterstitial();
		
		// Registered once for the lifetime of this interstitial. The callback is cleared so a
		// later close cannot run it again, and the ad is reloaded because each interstitial shows
		// only once.
		interstitial.OnAdClosed += (sender, args) =>
		{
			if(m_actionCompleteInter != null){
				m_actionCompleteInter();
			}
			m_actionCompleteInter = null;
			LoadInterstitial();
		};
		//전면광고는 클릭해서 끄든 그냥 자동으로 끄든 한번만 보여지는 광고입니다 
		//따라서 로드하고 보여주시고나서 종료하는 타이밍에 다시 로드해서 가지고계셔야 다시 보여줄 수 있어요
		//위에 명시하신 LoadInterstitial함수를 이용해서 다시 로드해주시면 계속 사용하실 수 있습니다!
	}
	
	/// <summary>
	/// After this, any Show, Hide or IsInterstitialLoaded call fails until Init runs again.
	/// </summary>
	public void Release(){
		banner.Destroy ();
		big_banner.Destroy ();
		interstitial.Destroy ();

		banner = null;
		big_banner = null;
		interstitial = null;
	}
	
	
	private void LoadInterstitial(){
		interstitial.LoadAd(adRequest);
	}
	
	public void ShowBanner(){
		banner.Show();
	}

	public void HideBanner(){
		banner.Hide();
	}

	public void ShowBicBanner(){
		big_banner.Show();
	}
	
	public void HideBicBanner(){
		big_banner.Hide();
	}
	
	public void ShowInterstitial(UnityEngine.Events.UnityAction actionCompleteInter){
		
		// Only one pending callback is kept, so a second Show before the close replaces the first.
		m_actionCompleteInter = actionCompleteInter;
		interstitial.Show();
	}
	
	public bool IsInterstitialLoaded (){
		return interstitial.IsLoaded();
	}
	
	
}
