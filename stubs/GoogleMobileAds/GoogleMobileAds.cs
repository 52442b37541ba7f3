// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob): an ad is always loaded; showing one prints and completes it.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public int Width { get; }
		public int Height { get; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string m_id;
		readonly AdSize m_size;
		bool m_shown = true;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_id = adUnitId; m_size = adSize; }
		public void LoadAd(AdRequest request) { }
		public void Show() { SetShown(true); }
		public void Hide() { SetShown(false); }
		public void Destroy() { SetShown(false); }

		void SetShown(bool shown)
		{
			if (m_shown == shown) return;
			m_shown = shown;
			Console.WriteLine($"ad: admob banner {m_size.Width}x{m_size.Height} {(shown ? "shown" : "hidden")} {m_id}");
		}
	}

	public class InterstitialAd
	{
		readonly string m_id;
		bool m_loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { m_id = adUnitId; }
		public void LoadAd(AdRequest request) { m_loaded = true; }
		public bool IsLoaded() { return m_loaded; }
		public void Destroy() { m_loaded = false; }

		public void Show()
		{
			if (!m_loaded) return;
			m_loaded = false;
			Console.WriteLine($"ad: admob interstitial {m_id}");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
