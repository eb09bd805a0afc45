using System;

using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    // Interface for the AdLoader.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Failed loads and loaded custom template ads arrive through these events after LoadAd.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads a new Ad.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
} // namespace GoogleMobileAds.Common
