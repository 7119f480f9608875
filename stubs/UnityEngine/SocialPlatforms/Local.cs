// Stand-in for Unity's local social platform (UnityEngine.SocialPlatforms.Local): a local player who signs in unless Social.authenticationSucceeds is false; scores and achievement progress are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        /// <summary>Every score reported, in order: leaderboard id and value.</summary>
        public readonly List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();

        /// <summary>The last progress reported per achievement id.</summary>
        public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public ILocalUser localUser => user;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                reportedScores.Add(new KeyValuePair<string, long>(board, score));
            }
            callback?.Invoke(ok);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = user.authenticated;
            if (ok)
            {
                achievements[achievementID] = progress;
            }
            callback?.Invoke(ok);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[Social] ShowLeaderboardUI");
        }

        class LocalUser : ILocalUser
        {
            public string userName { get; private set; } = "";
            public string id { get; private set; } = "";
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in fails here whenever Social.authenticationSucceeds is false. Unity's
                // local platform always signs the user in.
                authenticated = Social.authenticationSucceeds;
                id = authenticated ? "1000" : "";
                userName = authenticated ? "Local Player" : "";
                callback?.Invoke(authenticated);
            }
        }
    }
}
