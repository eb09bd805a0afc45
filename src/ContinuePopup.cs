/*
 * Offers one rewarded-video continue after a lost round. OnYes asks AdMob to show the video, and
 * the ad event handlers only raise flags. Update acts once the ad has closed: with a reward it
 * restores the game UI and tells MainManager to continue, otherwise it sends MainManager to
 * RESULT_WAIT. Either path hides the popup.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class ContinuePopup : MonoBehaviour {

    bool onRewardedFlag;
    bool onAdClosedFlag;

    void Awake () {

    }

    // Use this for initialization
    void Start () {
        print("ContinuePopup Start");

        RewardBasedVideoAd.Instance.OnAdRewarded += OnAdRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed += OnAdClosed;
    }

    void OnAdRewarded (object sender, Reward args) {
        onRewardedFlag = true;
    }

    void OnAdClosed (object sender, System.EventArgs args) {
        onAdClosedFlag = true;
    }

    // The video instance outlives the popup, so its handlers go with the popup.
    void OnDestroy () {
        RewardBasedVideoAd.Instance.OnAdRewarded -= OnAdRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= OnAdClosed;
    }

    /// <summary>
    /// Clears flags left from any earlier showing, so a stale close or reward cannot decide this
    /// one.
    /// </summary>
    void OnEnable () {
        onRewardedFlag = false;
        onAdClosedFlag = false;
    }

    // Update is called once per frame
    void Update () {
        if(onAdClosedFlag) {
            onAdClosedFlag = false;

            // The reward event must already have arrived when the close is handled for the
            // continue path to be taken.
            if(onRewardedFlag) {
                BaseManager<MainManager>.Instance.gameUI.SetActive(true);
                gameObject.SetActive(false);

                BaseManager<MainManager>.Instance.SetContinueFlag();

            }
            else {
                BaseManager<MainManager>.Instance.ChangeState(MainManager.State.RESULT_WAIT);
                gameObject.SetActive(false);
            }
            onRewardedFlag = false;
        }
    }

    public void OnYes () {
        BaseManager<AdMob>.Instance.ShowReward();
    }

    public void OnNo () {
        //end
        BaseManager<MainManager>.Instance.ChangeState(MainManager.State.RESULT_WAIT);
        gameObject.SetActive(false);
    }
}
