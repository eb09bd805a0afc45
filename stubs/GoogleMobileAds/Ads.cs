// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ad is fetched; a load ends
// on a later frame, and what a viewer would see is printed.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api {
    // Switches that only a test sets; a relaunch clears them.
    public static class AdService {
        public static bool failLoads, closeVideoEarly;
    }

    public class AdRequest {
        public class Builder {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize {
        public static readonly AdSize SmartBanner = new AdSize("smart banner"), MediumRectangle = new AdSize("medium rectangle");
        readonly string name;
        AdSize(string name) { this.name = name; }
        public override string ToString() => name;
    }

    public class AdFailedToLoadEventArgs : EventArgs {
        public string Message;
    }

    public class Reward : EventArgs {
        public string Type;
        public double Amount;
    }

    public class CustomNativeEventArgs : EventArgs { }

    // What the ad kinds share: a load that ends on the next frame.
    public class Ad {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string what;
        protected bool loaded;

        protected void Load() => Host.routines.Add(Finish());

        IEnumerator Finish() {
            if (AdService.failLoads) {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no fill" });
            }
            else {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            yield break;
        }

        protected void Print(string seen) => Console.WriteLine($"[ad] {what} {seen}");
    }

    public class BannerView : Ad {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { what = $"{adSize} at {position} ({adUnitId})"; }
        public void LoadAd(AdRequest request) => Load();
        public void Show() => Print("shown");
        public void Hide() => Print("hidden");
        public void Destroy() => Print("destroyed");
    }

    // Shown once: a shown ad is used up.
    public class InterstitialAd : Ad {
        public InterstitialAd(string adUnitId) { what = $"interstitial ({adUnitId})"; }
        public void LoadAd(AdRequest request) => Load();
        public bool IsLoaded() => loaded;
        public void Show() {
            loaded = false;
            Print("shown");
        }
        public void Destroy() => Print("destroyed");
    }

    public class RewardBasedVideoAd : Ad {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) {
            what = $"rewarded video ({adUnitId})";
            Load();
        }
        public bool IsLoaded() => loaded;

        // Watched to the end unless a test has set the viewer to close it early.
        public void Show() {
            loaded = false;
            Print("shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!AdService.closeVideoEarly) OnAdRewarded?.Invoke(this, new Reward { Type = "continue", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
