// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service that cannot be had here:
// loading, showing or destroying an ad prints one line saying which.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		/// <summary>
		/// This stub ignores the ad size, unlike the real banner, which is sized by it.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request) { Console.WriteLine($"[Mobile Ads] banner {adUnitId} loaded at the {position}"); }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { Console.WriteLine($"[Mobile Ads] interstitial {adUnitId} loaded"); }
		public void Show() { Console.WriteLine($"[Mobile Ads] interstitial {adUnitId} shown"); }
		public void Destroy() { Console.WriteLine($"[Mobile Ads] interstitial {adUnitId} destroyed"); }
	}
}
