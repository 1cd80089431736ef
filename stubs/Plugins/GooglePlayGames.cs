// Stand-in for the Google Play Games plugin's platform: a local sign-in that always succeeds, and
// achievements and scores kept in memory. The service itself is not rebuilt.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly SavedGameFiles savedGames = new SavedGameFiles();
        public readonly List<string> reportedAchievements = new List<string>();
        public readonly List<long> reportedScores = new List<long>();

        static PlayGamesPlatform()
        {
            Host.onReset += () => instance = null;
        }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null) instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Debug.Log("PlayGamesPlatform: activated");
            return Instance;
        }

        public ISavedGameClient SavedGame { get { return savedGames; } }

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// No sign-in is checked here: the plugin reports false when the user is not authenticated,
        /// while this stub records the ID and reports true.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reportedAchievements.Add(achievementID);
            Debug.Log("PlayGamesPlatform: achievement " + achievementID + " " + progress + "%");
            if (callback != null) callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores.Add(score);
            Debug.Log("PlayGamesPlatform: score " + score + " on " + board);
            if (callback != null) callback(true);
        }

        /// <summary>
        /// Only logs the recorded IDs, where the plugin opens its achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGamesPlatform: achievements UI [" + string.Join(", ", reportedAchievements) + "]");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("PlayGamesPlatform: leaderboard UI [" + string.Join(", ", reportedScores) + "]");
        }
    }

    class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("PlayGamesPlatform: local player signed in");
            if (callback != null) callback(true);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork }

    // Saved games are always on here, so the configuration holds nothing.
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
