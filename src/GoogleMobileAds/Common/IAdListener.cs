using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Ad events passed on by the platform-specific ad clients; the banner and interstitial
    /// interfaces below do not use it.
    /// </summary>
    interface IAdListener
    {
        // Summary:
        //     Called when an ad is received.
        void FireAdLoaded();

        // Summary:
        //     Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Summary:
        //     Called when an ad was displayed on the screen.
        void FireAdOpened();

        // Summary:
        //     Called when an ad is about to be closed.
        void FireAdClosing();

        // Summary:
        //     Called when an ad was closed.
        void FireAdClosed();

        // Summary:
        //     Called when the user leaves the application from an ad.
        void FireAdLeftApplication();
    }
}
