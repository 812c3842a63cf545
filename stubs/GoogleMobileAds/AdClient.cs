// Stand-in for the ad network behind the GoogleMobileAds client interfaces: nothing is fetched or
// drawn; it prints what it would show.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		private string ad;
		private bool loaded;

		public void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			ad = "banner";
			Print ("created " + adSize.width + "x" + adSize.height + " at " + position);
		}

		public void CreateInterstitialAd (string adUnitId)
		{
			ad = "interstitial";
			Print ("created");
		}

		/// <summary>
		/// Loaded at once with nothing fetched; the real SDK's IsLoaded turns true only once an ad
		/// arrives.
		/// </summary>
		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Print ("loaded");
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void ShowBannerView ()
		{
			Print ("shown");
		}

		public void HideBannerView ()
		{
			Print ("hidden");
		}

		public void ShowInterstitial ()
		{
			Print ("shown");
		}

		public void DestroyBannerView ()
		{
			Print ("destroyed");
		}

		public void DestroyInterstitial ()
		{
			Print ("destroyed");
		}

		private void Print (string what)
		{
			Console.WriteLine ("[ads] " + ad + " " + what);
		}
	}
}
