// Stand-in for Google Play Games (GooglePlayGames): sign-in succeeds; a leaderboard holds the
// player's best score per id, and no other player's.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
        internal static PlayGamesPlatform instance;
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());
        /// <summary>
        /// The configuration is ignored, and the new instance drops any best scores already held.
        /// Play Games applies the configuration to its client.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback) {
            authenticated = true;
            // Calls back at once, inside the call, where Play Games answers sign-in later.
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (authenticated && (!best.TryGetValue(board, out var old) || score > old)) best[board] = score;
            callback(authenticated);
        }

        // The rank counts the scores held, which are only this player's.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback) {
            var valid = authenticated && best.ContainsKey(leaderboardId);
            callback(new LeaderboardScoreData { Valid = valid, PlayerScore = new Score { rank = valid ? 1 : 0 } });
        }

        public void ShowLeaderboardUI(string leaderboardId, LeaderboardTimeSpan span, Action<UIStatus> callback) {
            Console.WriteLine($"[leaderboard] {leaderboardId} {span}: best {best.GetValueOrDefault(leaderboardId)}");
            callback(UIStatus.Valid);
        }

        class Score : IScore {
            public int rank { get; set; }
        }
    }
}

namespace GooglePlayGames.BasicApi {
    public class PlayGamesClientConfiguration {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
    }

    public enum LeaderboardTimeSpan { AllTime, Weekly }
    public enum LeaderboardStart { PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum UIStatus { Valid }

    public class LeaderboardScoreData {
        public bool Valid;
        public IScore PlayerScore;
    }
}
