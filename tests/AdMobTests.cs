using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdMobTests {
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test first closes the host and then
    /// sends console output to its own writer.
    /// </summary>
    public AdMobTests() {
        Host.Close();
        Console.SetOut(output);
    }

    /// <summary>
    /// Matches whole lines only, so a message counts just when it is printed alone on its line.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l == line);

    static void Frames(int n) {
        for (int i = 0; i < n; i++) Host.Frame();
    }

    [Fact]
    public void FailingLoadsAreRetriedTenTimesThenStop() {
        AdService.failLoads = true;
        var adMob = new GameObject("AdMob").AddComponent<AdMob>();
        // The banner is never requested here, yet the test expects eleven banner loads, so these
        // frames let the component start its banner and run through its retries.
        Frames(30);
        adMob.RequestRectangle();
        adMob.RequestInterstitial();
        adMob.RequestReward();
        Frames(30);

        // The first request and ten retries each.
        Assert.Equal(11, Count("バナーロード開始"));
        Assert.Equal(11, Count("レクタングルロード開始"));
        Assert.Equal(11, Count("インタースティシャルロード開始"));
        Assert.Equal(11, Count("リワードロード開始"));
        // After every retry has failed, no reward video counts as loaded.
        Assert.False(adMob.IsRewardLoaded());
    }

    [Fact]
    public void ASecondAdMobDestroysItself() {
        var first = new GameObject("AdMob").AddComponent<AdMob>();
        var second = new GameObject("AdMob").AddComponent<AdMob>();
        // One frame lets the second component run its start-up and destroy itself.
        Frames(1);

        // Uses == rather than Assert.Null, because a destroyed Unity object is still a live
        // reference and only compares equal to null through the Object equality operator.
        Assert.True(second == null);
        Assert.Same(first, BaseManager<AdMob>.Instance);
    }

    [Fact]
    public void GetAdMobIDGivesAUnitOfThePlatformAndTypeAsked() {
        var adMob = new GameObject("AdMob").AddComponent<AdMob>();
        void Expect(AdMob.AdType type, string first, string second) {
            // Calls twenty times, since any call may return either of the two units.
            for (int i = 0; i < 20; i++) Assert.Contains(adMob.GetAdMobID(type), new[] { first, second });
        }
        Expect(AdMob.AdType.BANNER, adMob.ANDROID_ADMOB_BANNER_GALRERO, adMob.ANDROID_ADMOB_BANNER_FENVOVIA);
        Expect(AdMob.AdType.INTERSTITIAL, adMob.ANDROID_ADMOB_INTERSTITIAL_GALRERO, adMob.ANDROID_ADMOB_INTERSTITIAL_FENVOVIA);
        Expect(AdMob.AdType.REWARD, adMob.ANDROID_ADMOB_REWARD_GALRERO, adMob.ANDROID_ADMOB_REWARD_FENVOVIA);

        Application.platform = RuntimePlatform.IPhonePlayer;
        Expect(AdMob.AdType.BANNER, adMob.IOS_ADMOB_BANNER_GALRERO, adMob.IOS_ADMOB_BANNER_FENVOVIA);
        Expect(AdMob.AdType.INTERSTITIAL, adMob.IOS_ADMOB_INTERSTITIAL_GALRERO, adMob.IOS_ADMOB_INTERSTITIAL_FENVOVIA);
        Expect(AdMob.AdType.REWARD, adMob.IOS_ADMOB_REWARD_GALRERO, adMob.IOS_ADMOB_REWARD_FENVOVIA);
    }
}
