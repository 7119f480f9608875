/*
 * Implements the social contract for Game Center, signing in through Unity's Social.localUser and
 * sending leaderboard, achievement UI and progress calls to GameCenterManager. Sign-in results
 * also arrive through GameCenterManager.OnAuthFinished, which is subscribed only while the
 * component is enabled, so both paths log the outcome and show a popup in debug builds. A
 * successful score submission shows a native popup with the player's score and rank. AddProgress
 * and UnlockAchievement only log, and SignOut only writes a debug message.
 */
using UnityEngine;
using System;
using UnionAssets.FLE;

public class GameCenterController : AxesSocial
{
    private string TAG = "GameCenterController";

    /// <summary>
    /// A player counts as signed in only when localUser exists and its id is neither empty nor "0".
    /// </summary>
    public override bool PlayerLoged()
    {
        return Social.localUser != null && Social.localUser.id != string.Empty && Social.localUser.id != "0";
    }

    public override string PlayerId()
    {
        // Returns an empty string rather than null when nobody is signed in, which
        // ManagerSocial.IsPlayerLoged reads as not logged in.
        return PlayerLoged() ? Social.localUser.id : string.Empty;
    }

    public override void InitializePlatform()
    {
        Logger.Log(TAG, "InitializePlatform ");
        GameCenterManager.Init();
    }

    public override void AddProgress(string achievementID, float progress)
    {
        Logger.Log(TAG, "AddProgress " + achievementID + ", progres: " + progress);
    }

    public override void ShowAchievementsUI()
    {
        Logger.Log(TAG, "ShowAchievementsUI ");
        GameCenterManager.ShowAchievements();
    }

    public override void UnlockAchievement(string achievementID)
    {
        Logger.Log(TAG, "ShowAchievementsUI: " + achievementID);
    }

    public override void ShowLeaderboardUI(string leaderboardId)
    {
        Logger.Log(TAG, "ShowLeaderboardUI: " + leaderboardId);
        GameCenterManager.ShowLeaderboard(leaderboardId);
    }

    public override void ShowLeaderboardUI()
    {
        Debug.Log("GameCenterController ShowLeaderboardUI");
        Logger.Log(TAG, "ShowLeaderboardUI");
        GameCenterManager.ShowLeaderboards();
    }

    public override void ReportScore(long score, string leaderboardId)
    {
        // Removing before adding keeps exactly one handler attached however often ReportScore
        // runs, so each submission result raises a single popup; removing a handler that is not
        // attached does nothing.
        GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
        GameCenterManager.OnScoreSubmitted += OnScoreSubmited;
        GameCenterManager.ReportScore(score, leaderboardId, 0L);
    }

    public override void SubmitAchievement(float progress, string achievementId)
    {
        Logger.Log(TAG, "Progreso actual: " + GameCenterManager.GetAchievementProgress(achievementId));
        // Adds to the stored progress; with 90 stored and 15 added this submits 105, and the
        // completion notice shows once, when the total first reaches 100.
        float stored = GameCenterManager.GetAchievementProgress(achievementId);
        float prog = stored + progress;
        Logger.Log(TAG, "Progreso nuevo: " + prog);
        GameCenterManager.SubmitAchievement(prog, achievementId);
        if(prog >= 100 && stored < 100)
        {
            GameCenterManager.ShowGmaeKitNotification("Logro completado!", "Enhorabuena, has completado el logro" + achievementId);
        }
    }

    private void OnScoreSubmited (GK_LeaderboardResult result)
    {
        if (result.IsSucceeded) {
            // Reads the player's all-time global entry from the leaderboard returned with the
            // result, to show its score and rank.
            GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
            IOSNativePopUpManager.showMessage("Leaderboard: " + score.LongScore, "Score: " + score.LongScore + "\nRank: " + score.Rank);
		} 
    }

    public override void Login(System.Action<bool> loginResultCallback)
    {
        // Authenticates through Unity's Social API rather than GameCenterManager; the caller's
        // callback runs after the outcome is logged.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Logger.Log(TAG, "Social Player Authed ");
                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player Authed");
                }
            }
            else
            {
                Logger.Log(TAG, "Social Player authentication failed ");
                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player authentication failed");
                }
            }

            // Callers may pass null when they don't need the result.
            if (loginResultCallback != null)
            {
                loginResultCallback(success);
            }
        });
    }


    public override void SignOut()
    {
        Debug.Log("***** SignOut: NOT IMPLEMENTED");
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled or destroyed controller
    /// from staying attached to GameCenterManager's event.
    /// </summary>
    private void OnEnable()
    {
        GameCenterManager.OnAuthFinished += HandleOnAuthFinished;
    }

    private void OnDisable()
    {
        GameCenterManager.OnAuthFinished -= HandleOnAuthFinished;
    }

    /// <summary>
    /// Handles auth results raised by GameCenterManager, separately from Login; it never calls the
    /// login callback, so it only logs and shows popups.
    /// </summary>
    void HandleOnAuthFinished(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Logger.Log(TAG, "Player Authed");
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player Authed");
            }
        }
        else
        {
            Logger.Log(TAG, "Player authentication failed: " + result.Error);
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
            }
        }
    }
}
