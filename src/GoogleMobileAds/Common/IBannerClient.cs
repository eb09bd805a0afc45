using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents a banner ad. Intended to be a singleton.
    /// </summary>
    public interface IBannerClient
    {
        // Raised when an ad is loaded into the banner view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the banner view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opened full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner with with height and width defined in adSize.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
            GoogleMobileAds.Api.AdPosition position);

        // Creates a banner with with height and width defined in adSize.
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);

        // Loads a new ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Shows the banner view, placing it on the screen.
        void ShowBannerView();

        // Hides the banner view, removing it from the screen.
        void HideBannerView();

        // Destroys the banner view, releasing its resources.
        void DestroyBannerView();
    }
} // namespace GoogleMobileAds.Common
