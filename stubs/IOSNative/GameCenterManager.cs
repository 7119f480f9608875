// Stand-in for iOS Native's GameCenterManager: Game Center is not reached; sign-in succeeds unless SignInSucceeds is false, reported scores are recorded in ReportedScores, achievements kept in memory, screens only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<GK_LeaderboardResult> OnScoreSubmitted;

    /// <summary>Test setting: false makes Init's sign-in fail.</summary>
    public static bool SignInSucceeds { get; set; } = true;

    public static bool IsPlayerAuthenticated { get; private set; }

    /// <summary>Every score accepted by ReportScore, in order.</summary>
    public static readonly List<GK_Score> ReportedScores = new List<GK_Score>();

    static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();

    static GameCenterManager()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        OnAuthFinished = null;
        OnScoreSubmitted = null;
        SignInSucceeds = true;
        IsPlayerAuthenticated = false;
        ReportedScores.Clear();
        bestScores.Clear();
        achievements.Clear();
    }

    /// <summary>
    /// Sign-in is decided at once by SignInSucceeds, with no Game Center dialog; OnAuthFinished
    /// fires before Init returns.
    /// </summary>
    public static void Init()
    {
        IsPlayerAuthenticated = SignInSucceeds;
        Debug.Log("[GameCenter] sign-in " + (IsPlayerAuthenticated ? "succeeded" : "failed"));
        OnAuthFinished?.Invoke(new ISN_Result(IsPlayerAuthenticated));
    }

    /// <summary>Keeps the player's best score per leaderboard; fails while signed out.</summary>
    public static void ReportScore(long score, string leaderboardId, long context)
    {
        Debug.Log("[GameCenter] ReportScore " + score + " to " + leaderboardId);
        if (!IsPlayerAuthenticated)
        {
            OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(new GK_Leaderboard(leaderboardId, 0), false));
            return;
        }
        // Game Center ranks all players on its servers; here only this player's best is kept, so
        // reports of 500 then 300 both give a leaderboard showing 500 at rank 1.
        ReportedScores.Add(new GK_Score(score, 1, leaderboardId));
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
        {
            best = score;
            bestScores[leaderboardId] = best;
        }
        OnScoreSubmitted?.Invoke(new GK_LeaderboardResult(new GK_Leaderboard(leaderboardId, best), true));
    }

    public static float GetAchievementProgress(string achievementId)
    {
        float progress;
        return achievements.TryGetValue(achievementId, out progress) ? progress : 0f;
    }

    public static void SubmitAchievement(float percent, string achievementId)
    {
        Debug.Log("[GameCenter] SubmitAchievement " + achievementId + " " + percent);
        achievements[achievementId] = percent;
    }

    public static void ShowAchievements()
    {
        Debug.Log("[GameCenter] ShowAchievements");
    }

    public static void ShowLeaderboard(string leaderboardId)
    {
        Debug.Log("[GameCenter] ShowLeaderboard " + leaderboardId);
    }

    public static void ShowLeaderboards()
    {
        Debug.Log("[GameCenter] ShowLeaderboards");
    }

    public static void ShowGmaeKitNotification(string title, string message)
    {
        Debug.Log("[GameCenter] notification " + title + ": " + message);
    }
}
