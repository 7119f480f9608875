/*
 * Declares the platform-neutral social contract that GameCenterController and GooglePlayController
 * implement, so ManagerSocial can drive sign-in, achievements and leaderboards through one field
 * without touching a platform SDK.
 */
using UnityEngine;

public abstract class AxesSocial : MonoBehaviour
{
    public abstract void InitializePlatform();
    public abstract void Login(System.Action<bool> loginResultCallback);
    public abstract void SignOut();
    public abstract bool PlayerLoged();
    public abstract string PlayerId();

    public abstract void UnlockAchievement(string achievementID);
    public abstract void AddProgress(string achievementID, float progress);
    public abstract void ShowAchievementsUI();

    public abstract void ShowLeaderboardUI(string leaderboardId);
    public abstract void ShowLeaderboardUI();
    public abstract void ReportScore(long score, string leaderboardId);

    /// <summary>
    /// Implementations differ: the Game Center one adds this progress to the stored value, while
    /// the Google Play one does nothing.
    /// </summary>
    public abstract void SubmitAchievement(float progress, string achievementId);
}
