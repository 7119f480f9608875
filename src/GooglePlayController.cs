/*
 * Implements the social contract on Google Play Games through PlayGamesPlatform, and through
 * Unity's Social API once the platform has been activated. InitializePlatform must run before
 * anything else: it enables saved games, initializes the shared instance and activates it.
 * ReportScore and AddProgress discard their success results, and SubmitAchievement does nothing.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;

public class GooglePlayController : AxesSocial
{
	private string TAG = "GooglePlayController";

	public override bool PlayerLoged()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

    public override string PlayerId()
    {
        return PlayerLoged() ? PlayGamesPlatform.Instance.localUser.id : string.Empty;
    }

    public string PlayerEmail()
    {
        // The cast relies on Social.localUser being a PlayGamesLocalUser, which holds once
        // InitializePlatform has activated the platform.
        return PlayerLoged() ? ((PlayGamesLocalUser)Social.localUser).Email : string.Empty;
    }

    public override void Login(System.Action<bool> loginResultCallback)
	{
		PlayGamesPlatform.Instance.Authenticate(loginResultCallback);
	}

	public override void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public override void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

    public override void AddProgress(string achievementID, float progress)
    {
        // The cast truncates toward zero, so a progress of 2.9 increments the achievement by 2
        // steps.
        PlayGamesPlatform.Instance.IncrementAchievement(achievementID, (int)progress, success =>
        {

        });
    }

    public override void UnlockAchievement(string achievementID)
	{
		// Reporting 100 marks the achievement as fully unlocked.
		Social.ReportProgress(achievementID, 100d, success => 
			{
				if (success)
				{
					Logger.Log(TAG, "UnlockAchievement!!!", Color.magenta);
				}
				else
				{
					Logger.Log(TAG, "Couldn't UnlockAchievement!!!", Color.red);
				}
			}
		);

		// The achievements UI opens right after the request is sent, without waiting for its
		// callback.
		ShowAchievementsUI();
	}

	public override void InitializePlatform()
	{
		// Verbose plugin logging is on only in debug builds.
		PlayGamesPlatform.DebugLogEnabled = Debug.isDebugBuild;
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}

	public override void ShowLeaderboardUI(string leaderboardId)
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
	}

	public override void ShowLeaderboardUI()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public override void ReportScore(long score, string leaderboardId)
	{
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public override void SubmitAchievement(float progress, string achievementId)
    {
    }
}
