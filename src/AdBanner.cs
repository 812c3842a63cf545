using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Ads of the "Scriptmanager" prefab, which MainScript places once a session; it keeps its object
/// across scene loads, so Player finds it in the game scene as "Scriptmanager(Clone)".
/// </summary>
public class AdBanner : MonoBehaviour {

	public string bannerUnitId;
	public string interstitialUnitId;
	private IGoogleMobileAdsBannerClient banner;
	private IGoogleMobileAdsInterstitialClient interstitial;

	void Start () {
		DontDestroyOnLoad (gameObject);
		banner = new AdClient ();
		banner.CreateBannerView (bannerUnitId, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd (new AdRequest ());
		banner.ShowBannerView ();
	}

	public void CreateInterstitial () {
		interstitial = new AdClient ();
		interstitial.CreateInterstitialAd (interstitialUnitId);
		interstitial.LoadAd (new AdRequest ());
	}

	public void ShowInterstital () {
		if (interstitial.IsLoaded ()) {
			interstitial.ShowInterstitial ();
		}
	}
}
