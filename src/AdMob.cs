/*
 * Manages Google Mobile Ads banner, medium-rectangle, interstitial and rewarded-video ads through
 * one persistent component. Each load picks a unit ID per platform through GetAdMobID. When a load
 * fails, it re-requests itself with the inner flag set, which raises a per-kind counter and gives
 * up after ten retries in a row. Start must run first: it loads the bottom banner, keeps the
 * object across scenes and hooks the shared rewarded-video instance.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using DG.Tweening;

/// <summary>
/// Inherits the lazily found static Instance from BaseManager, so callers reach it as
/// AdMob.Instance.
/// </summary>
public class AdMob : BaseManager<AdMob> {

	//============ 列挙 ============
	public enum AdType{
		BANNER,
		INTERSTITIAL,
		REWARD,
	}

	//============ 変数 ============
	private BannerView bannerView;
	public BannerView rectangleView;
	private InterstitialAd interstitialAd;
	private RewardBasedVideoAd reward;

	public string IOS_ADMOB_BANNER_GALRERO         = "YOUR_IOS_BANNER_UNIT_ID_1";
	public string IOS_ADMOB_BANNER_FENVOVIA      = "YOUR_IOS_BANNER_UNIT_ID_2";
	public string IOS_ADMOB_INTERSTITIAL_GALRERO   = "YOUR_IOS_INTERSTITIAL_UNIT_ID_1";
	public string IOS_ADMOB_INTERSTITIAL_FENVOVIA= "YOUR_IOS_INTERSTITIAL_UNIT_ID_2";
	public string IOS_ADMOB_REWARD_GALRERO         = "YOUR_IOS_REWARD_UNIT_ID_1";
	public string IOS_ADMOB_REWARD_FENVOVIA      = "YOUR_IOS_REWARD_UNIT_ID_2";

	public string ANDROID_ADMOB_BANNER_GALRERO         = "YOUR_ANDROID_BANNER_UNIT_ID_1";
	public string ANDROID_ADMOB_BANNER_FENVOVIA      = "YOUR_ANDROID_BANNER_UNIT_ID_2";
	public string ANDROID_ADMOB_INTERSTITIAL_GALRERO   = "YOUR_ANDROID_INTERSTITIAL_UNIT_ID_1";
	public string ANDROID_ADMOB_INTERSTITIAL_FENVOVIA= "YOUR_ANDROID_INTERSTITIAL_UNIT_ID_2";
	public string ANDROID_ADMOB_REWARD_GALRERO         = "YOUR_ANDROID_REWARD_UNIT_ID_1";
	public string ANDROID_ADMOB_REWARD_FENVOVIA      = "YOUR_ANDROID_REWARD_UNIT_ID_2";

	/// <summary>
	/// Consecutive retry counts per ad kind; each goes back to zero on a successful load or once it
	/// passes ten.
	/// </summary>
	private int bannerLoadCount = 0;
	private int rectangleLoadCount = 0;
	private int interstitialLoadCount = 0;
	private int rewardLoadCount = 0;

	public string GetAdMobID(AdType type){
		// On iOS the iOS units are returned, elsewhere the Android ones.
		bool ios = Application.platform == RuntimePlatform.IPhonePlayer;
		// Integer Range(0, 3) excludes 3, so 0 comes up one time in three and picks the GALRERO
		// units; the other two times pick FENVOVIA.
		if (UnityEngine.Random.Range(0, 3) == 0) {
			if      (type == AdType.BANNER)			return ios ? IOS_ADMOB_BANNER_GALRERO : ANDROID_ADMOB_BANNER_GALRERO;
			else if (type == AdType.INTERSTITIAL)	return ios ? IOS_ADMOB_INTERSTITIAL_GALRERO : ANDROID_ADMOB_INTERSTITIAL_GALRERO;
			else if (type == AdType.REWARD)			return ios ? IOS_ADMOB_REWARD_GALRERO : ANDROID_ADMOB_REWARD_GALRERO;
		} else {
			if      (type == AdType.BANNER)			return ios ? IOS_ADMOB_BANNER_FENVOVIA : ANDROID_ADMOB_BANNER_FENVOVIA;
			else if (type == AdType.INTERSTITIAL)	return ios ? IOS_ADMOB_INTERSTITIAL_FENVOVIA : ANDROID_ADMOB_INTERSTITIAL_FENVOVIA;
			else if (type == AdType.REWARD)			return ios ? IOS_ADMOB_REWARD_FENVOVIA : ANDROID_ADMOB_REWARD_FENVOVIA;
		}
		return string.Empty;
	}

	/// <summary>
	/// Destroys this GameObject whenever FindObjectsOfType sees more than one AdMob.
	/// </summary>
	void Awake(){
		if (FindObjectsOfType<AdMob>().Length > 1) {
			Destroy(gameObject);
		}
	}

	void Start () {
		this.RequestBanner();

		DontDestroyOnLoad(this.gameObject);

		// reward stays null until this line runs, so RequestReward must not be called before
		// Start.
		reward = RewardBasedVideoAd.Instance;

		reward.OnAdLoaded += (object sender, EventArgs e) => {
			print("OnAdLoaded リワード動画ロード完了");
			rewardLoadCount = 0;
        };
        reward.OnAdClosed += (object sender, EventArgs e) => {
			print("OnAdClosed");
        };
        reward.OnAdOpening += (object sender, EventArgs e) => {
			print("OnAdOpening");
        };
        reward.OnAdStarted += (object sender, EventArgs e) => {
			print("OnAdStarted");
		};
        reward.OnAdRewarded += (object sender, Reward e) => {
			print("OnAdRwarded");
			print("Amount " + e.Amount);
			print("Type " + e.Type);
        };
        reward.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
			print("OnAdFailedToLoad " + e.Message);
			// Each failure re-requests with inner set, so the retry counter bounds the chain;
			// OnAdLoaded above resets it.
			this.RequestReward(true);
        };
        reward.OnAdLeavingApplication += (object sender, EventArgs e) => {
			print("OnAdLeavingApplication");
        };

	}

	public void RequestBanner(bool inner = false){
		if (inner) {
			bannerLoadCount++;
			// Only retries count: the eleventh consecutive retry stops the loop and resets the
			// counter, as a successful load does, so a later outside call starts fresh.
			if (bannerLoadCount > 10) {
				bannerLoadCount = 0;
				return;
			}
		}

		print("バナーロード開始");
		
		// Destroying the previous view first keeps a single banner; a second call replaces the one
		// on screen.
		if (bannerView != null) {
			bannerView.Destroy();
			bannerView = null;
		}

		// バナー生成
		bannerView = new BannerView(this.GetAdMobID(AdType.BANNER), AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);

		bannerView.OnAdLoaded += (object sender, EventArgs e) => {
			print("バナーロード成功");
			bannerLoadCount = 0;
			bannerView.Show();

		};

		bannerView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
			print("バナーロード失敗");
			this.RequestBanner(true);
		};
	}

	/// <summary>
	/// autoShow only affects the outer call: retries pass false, so a rectangle that loads after a
	/// failure stays hidden until ShowRectangle.
	/// </summary>
	public void RequestRectangle(bool autoShow = false, bool inner = false){
		if (inner) {
			rectangleLoadCount++;
			// Trace: the outer call plus ten failed retries bring the count to 10; the next retry
			// makes it 11, resets it and stops, so one outer call makes at most eleven requests.
			if (rectangleLoadCount > 10) {
				rectangleLoadCount = 0;
				return;
			}
		}

		print("レクタングルロード開始");

		if(rectangleView != null){
			rectangleView.Destroy();
			rectangleView = null;
		}

		//レクタングル
		rectangleView = new BannerView(this.GetAdMobID(AdType.BANNER), AdSize.MediumRectangle, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		rectangleView.LoadAd(request);

		// ロード完了して処理
		rectangleView.OnAdLoaded += (object sender, EventArgs e) => {
			print("レクタングルロード完了");
			rectangleLoadCount = 0;
			// Hidden unless autoShow, so the ad can be loaded ahead of time and revealed later.
			if (!autoShow) {
				rectangleView.Hide();
			}
			
		};

		//ロード失敗して処理
		rectangleView.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
			print("レクタングルロード失敗");
			this.RequestRectangle(false, true);
		};
	}

	public void ShowRectangle(){
		if (rectangleView != null) {
			rectangleView.Show();
		}
	}

	public void HideRectangle(){
		if (rectangleView != null) {
			rectangleView.Hide();
		}
	}

	/// <summary>
	/// Failure retries pass autoShow false, so an interstitial meant to show itself will not do so
	/// once its first load has failed.
	/// </summary>
	public void RequestInterstitial(bool autoShow = false, bool inner = false){
		if (inner) {
			interstitialLoadCount++;
			if (interstitialLoadCount > 10) {
				interstitialLoadCount = 0;
				return;
			}
		}

		if (interstitialAd != null) {
			interstitialAd.Destroy();	
			interstitialAd = null;
		}

		print("インタースティシャルロード開始");

		// インタースティシャル生成
		interstitialAd = new InterstitialAd(this.GetAdMobID(AdType.INTERSTITIAL));
		interstitialAd.LoadAd(new AdRequest.Builder().Build());

		// ロードが完了して処理
		interstitialAd.OnAdLoaded += (object sender, EventArgs e) => {
			print("インタースティシャルロード完了");
			interstitialLoadCount = 0;
			if(autoShow){
            	interstitialAd.Show();
			}
		};

		//ロード失敗して処理
		interstitialAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) => {
			print("インタースティシャルロード失敗");
			this.RequestInterstitial(false, true);
		};
	}

	/// <summary>
	/// Never waits: with no ad yet it starts a plain load and shows nothing, and while a load is
	/// pending it does nothing, so callers must call again later.
	/// </summary>
	public void ShowInterstitial(){
		//インタースティシャルが設定されていなければロードを開始する
		if (interstitialAd == null) {
			RequestInterstitial();
			return;
		}

		//ロード完了していたら表示する
		if (interstitialAd.IsLoaded()) {
			// Showing does not request a new interstitial; the next RequestInterstitial call
			// replaces this one.
			interstitialAd.Show();
		}
	}

	// 動画リワード
	public void RequestReward(bool inner = false){
		// A video that is already loaded is kept; neither an outer call nor a retry requests
		// another.
		if (reward.IsLoaded()) return;

		if (inner) {
			rewardLoadCount++;
			if (rewardLoadCount > 10) {
				rewardLoadCount = 0;
				return;
			}
		}

		print("リワードロード開始");

		reward.LoadAd(new AdRequest.Builder().Build(), this.GetAdMobID(AdType.REWARD));
	}

	public bool IsRewardLoaded(){
		// Reads the SDK singleton directly rather than the reward field, so it does not depend on
		// Start having set it.
		return RewardBasedVideoAd.Instance.IsLoaded ();
	}

	//動画リワード広告を表示する
	public void ShowReward(){
		// Does nothing when no video is loaded; callers can check IsRewardLoaded or call
		// RequestReward first.
		if (RewardBasedVideoAd.Instance.IsLoaded()) {
			RewardBasedVideoAd.Instance.Show();
		}
	}
}
