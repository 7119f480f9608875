// Stand-in for Unity's Social (UnityEngine): forwards to the active platform, by default a local one where sign-in succeeds unless authenticationSucceeds is false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        static Social()
        {
            Engine.OnReset += () =>
            {
                active = null;
                authenticationSucceeds = true;
            };
        }

        /// <summary>Setting: whether the local platform's sign-in succeeds.</summary>
        public static bool authenticationSucceeds { get; set; } = true;

        public static ISocialPlatform Active
        {
            get => active ??= new Local();
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
