/*
 * Result screen shown after a round. StartScene receives the final height and piece count from
 * MainManager, shows ads, computes and reports the score, keeps the local best in PlayerPrefs and
 * fills in the rank asynchronously. EndScene clears the pieces and hides the screen, and the
 * buttons then lead to the title or a new round.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Info.Galneno.Sumo {
    public class Result : BaseManager<Result> {
        public GameObject dummyAd;

        public Button returnBtn;
        public Button continueBtn;

        public Text scoreText;
        public Text highScoreText;

        public Text rankText;

        public Text sumoNumText;
        public Text heightText;

        int score;

        public void OnReturnBtn () {
            EndScene();
            BaseManager<Title>.Instance.StartScene();
        }
        public void OnContinueBtn () {
            EndScene();
            BaseManager<AdMob>.Instance.HideRectangle();
            BaseManager<MainManager>.Instance.StartScene();
        }

        public void OnLeaderboard () {

            PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_highscore, GooglePlayGames.BasicApi.LeaderboardTimeSpan.AllTime, (status) => {
            });
        }

        public void StartScene (float height, int sumoNum) {
            print("リザルト開始");

            BaseManager<MainManager>.Instance.reviewBtn.SetActive(true);
            BaseManager<MainManager>.Instance.leaderboardBtn.SetActive(true);

            //show ad
            BaseManager<AdMob>.Instance.ShowRectangle();

            // Integer Random.Range excludes its upper bound, so with a rate of 4 the draw is 0..3
            // and an interstitial shows one time in four.
            if(Random.Range(0, CommonSettings.INTERSTITIAL_RATE) == 0) {
                BaseManager<AdMob>.Instance.ShowInterstitial();
            }

            sumoNumText.text = sumoNum.ToString();
            // N1 keeps one decimal, so 12.34 shows as "12.3m".
            heightText.text = height.ToString("N1") + "m";
            rankText.text = "Loading...";

            // The cast truncates height times pieces: 12.34 × 7 = 86.38 gives 86.
            score = (int)(height * sumoNum);

            Social.ReportScore(score, GPGSIds.leaderboard_highscore, (success) => {
                print("ソーシャルスコア登録 " + success);
            });

            // Only a higher score replaces the stored best; highScoreText is read after this, so
            // it already includes this round.
            if(PlayerPrefs.GetInt("HighScore", 0) < score) {
                PlayerPrefs.SetInt("HighScore", score);
            }

            PlayGamesPlatform.Instance.LoadScores(
                    GPGSIds.leaderboard_highscore,
                    GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered,
                    1,
                    GooglePlayGames.BasicApi.LeaderboardCollection.Public,
                    GooglePlayGames.BasicApi.LeaderboardTimeSpan.Weekly,
                    (data) => {

                        // The rank arrives later; if the weekly query comes back invalid, the text
                        // stays "Loading...".
                        if(data.Valid) {
                            rankText.text = data.PlayerScore.rank.ToString();
                        }
                    });

            scoreText.text = score.ToString();

            highScoreText.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        }

        public void EndScene () {
            BaseManager<MainManager>.Instance.reviewBtn.SetActive(false);
            BaseManager<MainManager>.Instance.leaderboardBtn.SetActive(false);
            BaseManager<MainManager>.Instance.GameReset();

            print("リザルト終了");
            gameObject.SetActive(false);
        }
    }
}
