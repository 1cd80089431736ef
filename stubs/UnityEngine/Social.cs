// Stand-in for Unity's Social API and UnityEngine.SocialPlatforms: every call goes to Social.Active, by default a local platform with no signed-in user.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get => active ??= new Local(); set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) =>
            Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    // The platform before any plugin activates: nobody can sign in, so every report fails.
    public class Local : ISocialPlatform
    {
        sealed class NoUser : ILocalUser
        {
            /// <summary>
            /// Unity's default local platform signs in a placeholder user and calls back true. This
            /// one always calls back false, so code that waits for a successful sign-in never runs.
            /// </summary>
            public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
            public bool authenticated => false;
        }

        readonly ILocalUser user = new NoUser();
        public ILocalUser localUser => user;
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);
        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
        public void ShowAchievementsUI() => Console.WriteLine("Social: no achievements UI (local platform, no signed-in user)");
        public void ShowLeaderboardUI() => Console.WriteLine("Social: no leaderboard UI (local platform, no signed-in user)");
    }
}
