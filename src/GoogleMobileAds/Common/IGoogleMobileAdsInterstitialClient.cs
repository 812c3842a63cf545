using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Summary:
    //     Defines the interstitial interface.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Summary:
        //     Creates the interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Summary:
        //     Loads the interstitial ad.
        void LoadAd(AdRequest request);

        // Summary:
        //     Gets the value indicating whether the ad is loaded.
        bool IsLoaded();

        // Summary:
        //     Shows the ad.
        void ShowInterstitial();

        // Summary:
        //     Destroys the ad.
        void DestroyInterstitial();
    }
}
