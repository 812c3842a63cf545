using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Summary:
    //     Defines the banner interface.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Summary:
        //     Creates the banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Summary:
        //     Loads the ad.
        void LoadAd(AdRequest request);

        // Summary:
        //     Displays the ad or does nothing if the ad is already displayed.
        void ShowBannerView();

        // Summary:
        //     Hides the ad or does nothing if the ad is not being displayed.
        void HideBannerView();

        // Summary:
        //     Destroys the ad.
        void DestroyBannerView();
    }
}
