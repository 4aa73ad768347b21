// Stand-in for Google Play Games (sign-in service, not rebuilt): scores and achievements are recorded and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GooglePlayGames {
    public class PlayGamesPlatform {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        public static PlayGamesPlatform Instance { get { return instance; } }
        public static PlayGamesPlatform Activate() { return instance; }

        // Host-facing: what was reported, in order (board or achievement id, value).
        public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
        public static readonly List<KeyValuePair<string, double>> ReportedProgress = new List<KeyValuePair<string, double>>();

        public void ReportScore(long score, string board, Action<bool> callback) {
            ReportedScores.Add(new KeyValuePair<string, long>(board, score));
            EngineHost.Print("Social: ReportScore " + score + " to " + board);
            // The callback gets true at once, unlike Play Games, which answers later and can
            // report failure.
            if (callback != null) callback(true);
        }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            ReportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
            EngineHost.Print("Social: ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            if (callback != null) callback(true);
        }
        public void ShowLeaderboardUI(string leaderboardId) { EngineHost.Print("Social: show leaderboard " + leaderboardId); }
    }
}

namespace GooglePlayGames.BasicApi {
    public struct PlayGamesClientConfiguration {
        public class Builder {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
