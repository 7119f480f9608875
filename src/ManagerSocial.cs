/*
 * Acts as a singleton front for the social platform: it adds a GooglePlayController to its own
 * GameObject and forwards achievement, leaderboard and score calls to it. Init must run before the
 * forwarding methods, which use socialPlatform directly, and OnEnable calls it only once the COPPA
 * flag is set in ObscuredPrefs. Login blocks overlapping attempts and remembers when a game-start
 * sign-in failed. After a successful sign-in it compares the player id with the stored
 * idGooglePlay, then either downloads cloud data or shows a different-user conflict. Four bool
 * preferences, keyed by the bundle identifier, persist through ManagerPlayerPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine.SceneManagement;

public class ManagerSocial : Singleton<ManagerSocial>
{
    /// <summary>
    /// Stays null until Init runs; only Login and IsPlayerLoged check for null.
    /// </summary>
    private AxesSocial socialPlatform;

    private System.Action<bool> loginResultCallback;
    private bool isLogin;
    private bool isAskingInitGame;

    /// <summary>
    /// Each key is prefixed with the bundle identifier, so the stored flag belongs to this app's
    /// identifier.
    /// </summary>
    private string KEY_FIRST_TIME_MAP
    {
        get
        {
            return Application.bundleIdentifier + ".keyFirstTimeMap";
        }
    }

    private string KEY_FIRST_TIME_CAR_STORE
    {
        get
        {
            return Application.bundleIdentifier + ".keyFirstFastTravel";
        }
    }

    private string KEY_TUTORIAL_COMPLETED
    {
        get
        {
            return Application.bundleIdentifier + ".keyTutorialCompleted";
        }
    }

    private string KEY_LOGIN_GOOGLE_PLAY_SERVICES
    {
        get
        {
            return Application.bundleIdentifier + ".keyLoginPlayServices";
        }
    }

    public bool firstTimeMap
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_MAP, false); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_MAP, value); }
    }

    public bool firstTimeCarStore
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_CAR_STORE, false); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_CAR_STORE, value); }
    }

    public bool tutorialCompleted
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_TUTORIAL_COMPLETED, false); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_TUTORIAL_COMPLETED, value); }
    }

    /// <summary>
    /// Becomes true when a sign-in started with isAskingInitGame fails. While it is true, later
    /// game-start Login calls are skipped, but other calls still try. A successful sign-in clears
    /// it.
    /// </summary>
    public bool userCanceledLogin
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES, false); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES, value); }
    }

	private string TAG = "ManagerSocial";

    private void OnEnable()
    {
        // When the COPPA flag is not yet set, Init has to be called later before any other method
        // is used.
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
        {
            Init();
        }
    }

    public void Init()
    {
        socialPlatform = this.gameObject.AddComponent<GooglePlayController>();
        socialPlatform.InitializePlatform();
    }

    private void OnDisable()
    {
        // Removes the controller added by Init, so enabling the object again with the flag set
        // installs a fresh one.
        Destroy(this.gameObject.GetComponent<GooglePlayController>());
    }

    public void UnlockAchievement(string achivementID)
    {
        socialPlatform.UnlockAchievement(achivementID);   
    }

    public string PlayerId()
    {
        return socialPlatform.PlayerId();
    }

    public void Login(System.Action<bool> loginResultCallback, bool isAskingInitGame = false)
    {
        // Returns without calling the callback when the COPPA flag is missing or Init has not run.
        if (!ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false) || socialPlatform == null)
            return;

        // Kept in a field because ActionLogin runs later and needs to know whether this attempt
        // came from game start.
        this.isAskingInitGame = isAskingInitGame;

        if (userCanceledLogin)
        {
            if (isAskingInitGame)
            {
                Logger.Log(TAG, "El usuario cancelo el inicio de sesion en google y no se le pedira");
                return;
            }
        }

        Logger.Log(TAG, "Trying login: " + isLogin);

        // While an attempt is pending, isLogin blocks a new one, and the blocked call's callback
        // is never invoked.
        if (!isLogin)
        {
            isLogin = true;
            this.loginResultCallback = loginResultCallback;
            socialPlatform.Login(ActionLogin);
        }
        else
        {
            Logger.Log(TAG, "Yet try loging ");
        }
    }

    private void ActionLogin(bool succes)
    {
        // The caller's callback runs before cloud sync or conflict handling.
        loginResultCallback(succes);

        if (succes)
        {
            string loginPlayerId = Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay;

            // An empty stored id means no account is recorded yet, and it is accepted. For
            // example, stored "" with signed-in "A" stores "A", enables cloud reading and
            // downloads. Stored "A" with signed-in "B" shows the conflict and leaves the stored id
            // unchanged.
            if (loginPlayerId == string.Empty || loginPlayerId == PlayerId())
            {
                Logger.Log(TAG, "Download cloud after success login: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.cloudController.canReadData = true;
                Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay = PlayerId();
                Singleton<ManagerPlayerPrefs>.instance.cloudController.GetCloud();
            }
            else
            {
                Logger.Log(TAG, "ShowConflictDifferentUser local: " + Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay + " google: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowConflictDifferentUser(null);
            }

            userCanceledLogin = false;
        }
        else
        {
            // A failure with no stored account disables cloud reading and shows the canceled
            // notice. With a stored account, only the game-start flag is updated.
            if (Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay == string.Empty)
            {
                Logger.Log(TAG, "Couldn't login user ");
                Singleton<ManagerPlayerPrefs>.instance.cloudController.canReadData = false;
                Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowLoginCanceled();

                if (isAskingInitGame)
                {
                    userCanceledLogin = true;
                }
            }
            else
            {
                if (isAskingInitGame)
                {
                    userCanceledLogin = true;
                }
            }
        }

        // Cleared last so the next Login call can start a new attempt.
        isLogin = false;
    }

    public bool IsPlayerLoged()
    {
        // True only when a platform exists and returns a non-empty id; both controllers return an
        // empty string when nobody is signed in.
        return socialPlatform != null && socialPlatform.PlayerId() != null && socialPlatform.PlayerId() != string.Empty;
    }

    public void ShowAchievementsUI()
    {
        socialPlatform.ShowAchievementsUI();
    }


    public void AddProgress(string achievementID, float progress)
    {
        socialPlatform.AddProgress(achievementID, progress);
    }


    public void ShowLeaderboardUI(string leaderboardId)
    {
        socialPlatform.ShowLeaderboardUI(leaderboardId);
    }

    public void ShowLeaderboardUI()
    {
        socialPlatform.ShowLeaderboardUI();
    }

    public void ReportScrore(long score, string leaderboardId)
    {
        socialPlatform.ReportScore(score, leaderboardId);
    }

    public void SubmitAchievement(float progress, string achievementId)
    {
        socialPlatform.SubmitAchievement(progress, achievementId);
    }

    public void ShowLeaderboard1()
    {
        this.ShowLeaderboardUI("leaderboard1");
    }

    public void ReportScoreToLeaderboard1()
    {
        this.ReportScrore(60, "leaderboard1");
    }

    /// <summary>
    /// With the GooglePlayController that Init installs, this call has no effect, because that
    /// controller's SubmitAchievement is empty.
    /// </summary>
    public void SubmitAchievement1()
    {
        this.SubmitAchievement(10, "achievement_1");
    }
    
    public void GoToAdsScene()
    {
        // Loads build index 1 in Single mode, replacing all open scenes.
        SceneManager.LoadScene(1);
    }
}
