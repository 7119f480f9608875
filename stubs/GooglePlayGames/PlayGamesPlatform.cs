// Stand-in for Google Play Games' PlayGamesPlatform: Play Games is not reached; Activate makes it UnityEngine.Social's platform; sign-in succeeds for a local player unless SignInSucceeds is false, saved games are files (LocalSavedGameClient), scores are recorded in ReportedScores, screens only logged; callbacks run at once.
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

        public static bool DebugLogEnabled { get; set; }

        /// <summary>Test setting: false makes sign-in fail.</summary>
        public static bool SignInSucceeds { get; set; } = true;

        /// <summary>Every score accepted by ReportScore, in order.</summary>
        public static readonly List<PlayGamesScore> ReportedScores = new List<PlayGamesScore>();

        readonly PlayGamesLocalUser user;
        readonly LocalSavedGameClient savedGame;
        bool authenticated;

        static PlayGamesPlatform()
        {
            Engine.OnReset += ResetState;
        }

        static void ResetState()
        {
            instance = null;
            DebugLogEnabled = false;
            SignInSucceeds = true;
            ReportedScores.Clear();
        }

        PlayGamesPlatform()
        {
            user = new PlayGamesLocalUser(this);
            savedGame = new LocalSavedGameClient(this);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// The configuration is ignored here; Play Games keeps it for the instance it creates.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Log("InitializeInstance");
        }

        /// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
        public static PlayGamesPlatform Activate()
        {
            Log("Activate");
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }

        /// <summary>
        /// No sign-in screen or network: authenticated is set straight from SignInSucceeds, so a
        /// later call with SignInSucceeds false also signs a signed-in player out.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = SignInSucceeds;
            Log("sign-in " + (authenticated ? "succeeded" : "failed"));
            callback?.Invoke(authenticated);
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void SignOut()
        {
            Log("SignOut");
            authenticated = false;
        }

        /// <summary>
        /// Nothing is stored for achievements; the callback gets true exactly when signed in,
        /// whatever the id or steps.
        /// </summary>
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Log("IncrementAchievement " + achievementID + " by " + steps);
            callback?.Invoke(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Log("ReportScore " + score + " to " + board);
            if (authenticated)
            {
                ReportedScores.Add(new PlayGamesScore(board, score));
            }
            callback?.Invoke(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Log("ReportProgress " + achievementID + " " + progress);
            callback?.Invoke(authenticated);
        }

        /// <summary>
        /// The Show calls only log; no Play Games screen opens.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Log("ShowAchievementsUI");
        }

        public void ShowLeaderboardUI()
        {
            Log("ShowLeaderboardUI");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Log("ShowLeaderboardUI " + leaderboardId);
        }

        static void Log(string message)
        {
            Debug.Log("[PlayGames] " + message);
        }
    }

    /// <summary>One score recorded by PlayGamesPlatform.ReportScore.</summary>
    public class PlayGamesScore
    {
        public readonly string leaderboardID;
        public readonly long value;

        public PlayGamesScore(string leaderboardID, long value)
        {
            this.leaderboardID = leaderboardID;
            this.value = value;
        }
    }
}
