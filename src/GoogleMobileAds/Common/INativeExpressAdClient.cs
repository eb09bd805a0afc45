using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Represents an native ad. Intended to be a singleton.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // Raised when an ad is loaded into the native view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the native view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opened full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native with with height and width defined in adSize.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
            GoogleMobileAds.Api.AdPosition position);

        // Creates a native with with height and width defined in adSize.
        void CreateNativeExpressAdView(string adUnitId, GoogleMobileAds.Api.AdSize adSize, int x, int y);

        // Loads a new ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Shows the native view, placing it on the screen.
        void ShowNativeExpressAdView();

        // Hides the native view, removing it from the screen.
        void HideNativeExpressAdView();

        // Destroys the native view, releasing its resources.
        void DestroyNativeExpressAdView();
    }
} // namespace GoogleMobileAds.Common
