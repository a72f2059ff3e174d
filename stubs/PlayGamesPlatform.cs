// Stand-in for the Google Play Games plug-in: no service is reached. Sign-in always succeeds, and
// the leaderboards are kept in memory for this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
    public class PlayGamesPlatform : ISocialPlatform {
        // Leaderboard id to the scores reported to it.
        public readonly Dictionary<string, List<long>> leaderboards = new Dictionary<string, List<long>>();

        public ILocalUser localUser { get; } = new LocalUser();

        /// <summary>
        /// Makes a new, signed-out platform the one that Social hands its calls to.
        /// </summary>
        public static PlayGamesPlatform Activate() {
            var platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (!leaderboards.ContainsKey(board)) {
                leaderboards[board] = new List<long>();
            }
            leaderboards[board].Add(score);
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId) {
            leaderboards.TryGetValue(leaderboardId, out List<long> scores);
            Console.WriteLine("Leaderboard " + leaderboardId + ": " + string.Join(", ", scores ?? new List<long>()));
        }

        class LocalUser : ILocalUser {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback) {
                authenticated = true;
                callback(true);
            }
        }
    }
}
