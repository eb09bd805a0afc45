using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Represents an interstitial ad.
    public interface IInterstitialClient
    {
        // Raised when an ad is loaded into the interstitial.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the interstitial.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opened full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Requests an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads a new ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        // Determines if the ad has been created and loaded.
        bool IsLoaded();
        
        // Displays the interstitial.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
} // namespace GoogleMobileAds.Common
