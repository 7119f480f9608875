/*
 * Drives the whole game through scripted engine runs and restarts to check that progress outlives
 * a quit and that timers count while the game is closed. It also covers the no-internet popup and
 * the Google Play sign-in and cloud save flows, including conflicts between devices or accounts.
 * The static helpers share the live singletons and build on each other: StartGame reaches the main
 * menu, Restart resets the engine and optionally wipes the local save, and SignIn opens the
 * settings cloud row. CloudCopy reads back what was written to the saved-game service, and
 * CloudValue picks one key out of it. Each test starts the game itself, because these helpers need
 * the menu loaded.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class SavedProgressTests : GameTest
{
    /// <summary>
    /// The properties below read the live singletons at each access, so after a Restart they return
    /// the new run's instances rather than ones kept from before.
    /// </summary>
    static ManagerPlayerPrefs Prefs => Singleton<ManagerPlayerPrefs>.instance;
    static ManagerSocial SocialManager => Singleton<ManagerSocial>.instance;
    static CloudPrefsController Cloud => Prefs.cloudController;
    /// <summary>
    /// The key SetClosedFor writes under, so that the next resume reads it as the moment the game
    /// was last seen.
    /// </summary>
    static string LastSeenKey => Application.bundleIdentifier + "_ManagerTime_LAST_TIME";

    /// <summary>Starts the game up to the main menu.</summary>
    static void StartGame()
    {
        GameScenes.Start();
        // The menu counts as reached only once its scene is active and no LoadingScene is left,
        // within 20 seconds of engine time.
        Assert.True(Engine.RunUntil(() =>
            SceneManager.GetActiveScene().name == "1MainMenu" && Object.FindObjectOfType<LoadingScene>() == null, 20f));
    }

    /// <summary>Quits and starts again; a new device keeps nothing saved but reaches the same cloud.</summary>
    static void Restart(bool newDevice = false)
    {
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        if (newDevice)
        {
            // Removing the PlayerPrefs file drops every local value, while the cloud copy stays
            // untouched, so the next sign-in compares a blank device with the saved game.
            File.Delete(PlayerPrefs.filePath);
        }
        StartGame();
    }

    /// <summary>
    /// Stores now minus time as a DateTime.ToBinary number in invariant culture. For example, one
    /// hour makes the game believe it was paused an hour ago. A negative span puts the last-seen
    /// moment in the future, which is how a clock set back looks.
    /// </summary>
    static void SetClosedFor(TimeSpan time) =>
        Prefs.SetString(LastSeenKey, DateTime.Now.Subtract(time).ToBinary().ToString(CultureInfo.InvariantCulture));

    static GUIWdPlayerSettingsCloudSystem SignIn()
    {
        // OpenSettings toggles the panel, so it is tapped only when the panel is closed; otherwise
        // a second SignIn would close it.
        if (!GUIWdTopBar.instance.pnSettings.gameObject.activeSelf)
        {
            SettingsScenes.OpenSettings();
        }
        Tap(SettingsScenes.SettingsPanel + "wdCloudSystem");
        return GameObject.Find(SettingsScenes.SettingsPanel + "wdCloudSystem").GetComponent<GUIWdPlayerSettingsCloudSystem>();
    }

    static PlayerPrefStore CloudCopy()
    {
        PlayerPrefStore store = null;
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        // Reads only the network copy of the test saved game. store is set only inside the nested
        // callbacks, so the method returns the parsed copy only if the read has finished before it
        // returns. An empty payload, or none at all, gives null, and tests use that null to mean
        // nothing was saved.
        client.OpenWithAutomaticConflictResolution(Application.bundleIdentifier + "_SavedGame_test2", DataSource.ReadNetworkOnly,
            ConflictResolutionStrategy.UseOriginal, (status, game) => client.ReadBinaryData(game, (s, data) =>
            {
                if (data.Length > 0)
                {
                    store = JsonUtility.FromJson<PlayerPrefStore>(Encoding.UTF8.GetString(data));
                }
            }));
        return store;
    }

    /// <summary>
    /// Returns null when no stored object has that name, which is how a key missing from the cloud
    /// is asserted.
    /// </summary>
    static string CloudValue(PlayerPrefStore store, string key) =>
        Array.Find(store.objects, item => item.name == key)?.value;

    static string TutorialKey => Application.bundleIdentifier + ".keyTutorialCompleted";

    // ---- job 2: saved progress ----

    [Fact]
    public void ValueSavedInOneRunIsReadBackInTheNext()
    {
        StartGame();
        SocialManager.tutorialCompleted = true;
        string id = Prefs.prefsData.id;
        // Two seconds of play must show up in the saved play time that the last assertion checks.
        Engine.Run(2f);
        // The run ends with a pause, the way a device sends the game to the background, before the
        // reset.
        Engine.ApplicationPause(true);

        Restart();
        Assert.True(SocialManager.tutorialCompleted);
        Assert.Equal(id, Prefs.prefsData.id);
        Assert.Contains(TutorialKey, Prefs.prefsData.keys);
        Assert.True(Prefs.prefsData.playerGlobalPlayTime > 2.0);
    }

    // ---- job 3: timers ----

    static ManagerRateUs RateUsCountingDown()
    {
        ManagerRateUs rateUs = Singleton<ManagerRateUs>.instance;
        rateUs.dataManager.firstUpgrade = true;
        rateUs.dataManager.secondCardPurchased = true;
        rateUs.RemindMeLater();
        return rateUs;
    }

    [Fact]
    public void TimerCountsDownDuringPlayAndWhileTheGameWasClosed()
    {
        StartGame();
        ManagerRateUs rateUs = RateUsCountingDown();
        Engine.Run(3f);
        // RemindMeLater starts the count at 10800 seconds, as DisabledTimersAreNotTicked checks.
        // After 3 seconds of play it is near 10797, with half a second of slack for frame steps.
        Assert.InRange(rateUs.chronoController.data.timeLeft, 10796.5f, 10797.5f);

        Engine.ApplicationPause(true);
        SetClosedFor(TimeSpan.FromHours(1));
        Engine.ApplicationPause(false);
        // The hour the game was closed is taken off on resume: 10797 - 3600 = 7197, checked within
        // one second either way.
        Assert.InRange(rateUs.chronoController.data.timeLeft, 7196f, 7198f);

        // Two more hours closed is more than the 7197 left, so the timer must come up finished
        // after the restart.
        SetClosedFor(TimeSpan.FromHours(2));
        Restart();
        Assert.True(Singleton<ManagerRateUs>.instance.chronoController.data.isAvailable);
    }

    [Fact]
    public void ClosedTimeCountsOnceAndNotWhenTheClockWentBack()
    {
        StartGame();
        ManagerRateUs rateUs = RateUsCountingDown();
        Engine.ApplicationPause(true);
        SetClosedFor(TimeSpan.FromMinutes(10));
        Engine.ApplicationPause(false);
        // The second resume with no pause in between must not take the 10 minutes off again. The
        // count stays at 10800 - 600 = 10200.
        Engine.ApplicationPause(false);
        Assert.InRange(rateUs.chronoController.data.timeLeft, 10199f, 10201f);

        Engine.ApplicationPause(true);
        // A last-seen time 5 hours in the future gives a negative gap, and the test expects it to
        // leave the timer where it was.
        SetClosedFor(TimeSpan.FromHours(-5));
        Engine.ApplicationPause(false);
        Assert.InRange(rateUs.chronoController.data.timeLeft, 10199f, 10201f);
    }

    [Fact]
    public void DisabledTimersAreNotTicked()
    {
        StartGame();
        ManagerRateUs rateUs = RateUsCountingDown();
        rateUs.enabled = false;
        Engine.Run(3f);
        // With the component disabled, 3 seconds of play leave the timer at its full 10800.
        Assert.Equal(10800f, rateUs.chronoController.data.timeLeft);
    }

    [Fact]
    public void ChronometerBecomesAvailableOnceAndKeepsItsState()
    {
        StartGame();
        string key = Application.bundleIdentifier + "_TestChrono";
        ChronometerItemsController chrono = new ChronometerItemsController(key, 100, 5);
        chrono.Load(false);
        Assert.False(chrono.data.isAvailable);
        // A call returns true only when it makes the chronometer available. Here that is the call
        // that brings the total to 6, and the next call returns false even though the chronometer
        // stays available.
        Assert.False(chrono.AddTime(4));
        Assert.True(chrono.AddTime(2));
        Assert.False(chrono.AddTime(50));
        Assert.True(chrono.data.isAvailable);

        // After Reload, taking off 30 leaves 100 - 30 = 70 saved, and a second controller on the
        // same key loads that 70 and is not available.
        chrono.Reload();
        chrono.AddTime(30);
        ChronometerItemsController again = new ChronometerItemsController(key, 100, 5);
        again.Load(true);
        Assert.False(again.data.isAvailable);
        Assert.Equal(70f, again.data.timeLeft);

        // Once saving is stopped, the 10 taken off by again is not written, so reloading chrono
        // still reads 70.
        again.StopSave(true);
        again.AddTime(10);
        chrono.Load(false);
        Assert.Equal(70f, chrono.data.timeLeft);

        ChronometerItemsController fresh = new ChronometerItemsController(key + "_NEW", 100, 5);
        // A key with nothing saved, loaded with true, comes up available.
        fresh.Load(true);
        Assert.True(fresh.data.isAvailable);
    }

    [Fact]
    public void FrozenTimeIsNotCountedWhereTheTimerChecksIt()
    {
        StartGame();
        ChronometerItemsController chrono = new ChronometerItemsController(Application.bundleIdentifier + "_TestChrono", 100);
        chrono.Load(false);
        chrono.Reload();
        chrono.checkTimeFrozen = true;
        // With checkTimeFrozen set and the time scale at 0, AddTime(10) leaves 100. Once time runs
        // again, the same call gives 90.
        Time.timeScale = 0f;
        chrono.AddTime(10);
        Assert.Equal(100f, chrono.data.timeLeft);
        Time.timeScale = 1f;
        chrono.AddTime(10);
        Assert.Equal(90f, chrono.data.timeLeft);
    }

    // ---- internet ----

    [Fact]
    public void NoInternetPopupShowsOnlyWhileOfflineAndItsReturnIsAnnounced()
    {
        StartGame();
        int returns = 0;
        // Counts announcements that the internet is back; the test expects none while offline and
        // exactly one after reachability returns.
        ManagerTime.OnInternetAvaliableCallBack += () => returns++;

        Singleton<ManagerTime>.instance.CheckInternetPopup();
        // While online, the check must not create the popup.
        Assert.Null(GameObject.Find("pnNoInternet(Clone)"));

        Application.internetReachability = NetworkReachability.NotReachable;
        // Two frames let the game see the lost connection before the popup check runs.
        Engine.Frames(2);
        Singleton<ManagerTime>.instance.CheckInternetPopup();
        // The popup must be parented under the UI root that is current, not merely exist
        // somewhere.
        Assert.Equal(UIRootController.currentUIRoot.transform, GameObject.Find("pnNoInternet(Clone)").transform.parent);
        Assert.Equal(0, returns);
        Tap("UIRootMainMenu/pnNoInternet(Clone)/btnClose");
        Assert.Null(GameObject.Find("pnNoInternet(Clone)"));

        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Engine.Frames(3);
        Assert.Equal(1, returns);
    }

    // ---- job 31: cloud save and sign-in ----

    [Fact]
    public void SigningInFromTheSettingsSavesTheProgressToTheCloud()
    {
        StartGame();
        SocialManager.tutorialCompleted = true;
        GUICloudState marker = Object.FindObjectOfType<GUICloudState>();
        bool shown = false;
        // Records whether the cloud marker was visible at any moment while a save was running.
        // After the save, the test checks that the marker is hidden again.
        CloudManager.OnGameCloudSaved += saving => shown |= saving && marker.wdCloud.gameObject.activeSelf;
        GUIWdPlayerSettingsCloudSystem row = SignIn();

        Assert.True(shown);
        Assert.False(marker.wdCloud.gameObject.activeSelf);
        Assert.Equal("ON", row.lbText.text);
        Assert.Equal(PlayGamesLocalUser.LocalPlayerId, Prefs.prefsData.idGooglePlay);
        PlayerPrefStore copy = CloudCopy();
        Assert.Equal(Prefs.prefsData.id, copy.id);
        Assert.Equal(PlayGamesLocalUser.LocalPlayerId, copy.idGooglePlay);
        // The tutorial flag set before sign-in must travel into the cloud copy as the string "1",
        // along with the local id and the Play Games player id.
        Assert.Equal("1", CloudValue(copy, TutorialKey));
        Assert.Equal(Prefs.prefsData.id, Prefs.prefsData.lastIdSaved);
    }

    [Fact]
    public void LoadingScreenSavesToTheCloudWithThePlayTime()
    {
        StartGame();
        SignIn();
        Engine.Run(5f);
        SocialManager.firstTimeMap = true;
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.RESET, true);
        // Loading the reset main scene passes through the loading screen, and the test waits for
        // its AutoDestroySingleton before reading the cloud.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<AutoDestroySingleton>() != null, 5f));

        Assert.Equal("1", CloudValue(CloudCopy(), Application.bundleIdentifier + ".keyFirstTimeMap"));
        double played = CloudCopy().playerGlobalPlayTime;
        Assert.True(played >= 5.0);
        string logged = Log.FindLast(line => line.Contains("totalPlaytime: "));
        // The log line carries the play time as a TimeSpan after the 15-character label
        // "totalPlaytime: ". Its total seconds must match the cloud's value to three decimals.
        Assert.Equal(played, TimeSpan.Parse(logged.Substring(logged.IndexOf("totalPlaytime: ") + 15), CultureInfo.InvariantCulture).TotalSeconds, 3);
    }

    /// <summary>A copy saved by a first device, then a second device with its own progress signs in.</summary>
    GUIWdCloudConflict ConflictOnASecondDevice(out string firstId)
    {
        // The first device gets a known name so the conflict window can show it against the second
        // device's own name.
        SystemInfo.deviceName = "First Phone";
        StartGame();
        SocialManager.tutorialCompleted = true;
        RateUsCountingDown();
        SignIn();
        firstId = Prefs.prefsData.id;
        // The second run has no local save, yet firstTimeMap gives it progress of its own, so
        // signing in there finds two differing copies.
        Restart(newDevice: true);
        SocialManager.firstTimeMap = true;
        SignIn();
        return Object.FindObjectOfType<GUIWdCloudConflict>();
    }

    [Fact]
    public void ChoosingTheCloudOnAConflictLoadsItsProgress()
    {
        GUIWdCloudConflict conflict = ConflictOnASecondDevice(out string firstId);
        Assert.False(SocialManager.tutorialCompleted);
        // Before the choice, the second device still shows its own progress: no tutorial and the
        // rate-us prompt never shown.
        Assert.Equal(0, Singleton<ManagerRateUs>.instance.dataManager.timesShowed);
        Assert.Equal("First Phone", conflict.cloudData.lblDeviceName.text);
        Assert.Equal(SystemInfo.deviceName, conflict.currentData.lblDeviceName.text);

        // Choosing the cloud asks for confirmation twice, and the override then reloads through
        // the loading screen back to the menu.
        Tap("btnChooseCloud");
        Tap("btnAccept");
        Tap("btnOverrideDataFromCloud");
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<AutoDestroySingleton>() != null, 5f));
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "1MainMenu", 10f));

        Assert.True(SocialManager.tutorialCompleted);
        Assert.False(SocialManager.firstTimeMap);
        Assert.Equal(1, Singleton<ManagerRateUs>.instance.dataManager.timesShowed);
        Assert.False(Singleton<ManagerRateUs>.instance.chronoController.data.isAvailable);
        PlayerPrefStore copy = CloudCopy();
        // After the cloud progress is loaded, the device keeps its own id, which the re-saved copy
        // now carries.
        Assert.NotEqual(firstId, copy.id);
        Assert.Equal("1", CloudValue(copy, TutorialKey));
    }

    [Fact]
    public void ChoosingLocalOnAConflictOverwritesTheCloud()
    {
        ConflictOnASecondDevice(out _);
        Tap("btnChooseLocal");
        Tap("btnAccept");
        // Declining the override closes its window without changing anything, so the choice is
        // made again and confirmed.
        Tap("btnNotOverrideData");
        Assert.Null(Object.FindObjectOfType<GUIWdOverrideCloudData>());
        Tap("btnChooseLocal");
        Tap("btnAccept");
        Tap("btnOverrideDataFromCloud");
        Engine.Run(1f);

        PlayerPrefStore copy = CloudCopy();
        Assert.Equal(Prefs.prefsData.id, copy.id);
        Assert.Equal("1", CloudValue(copy, Application.bundleIdentifier + ".keyFirstTimeMap"));
        // The cloud now holds the second device's progress: firstTimeMap is there and the first
        // device's tutorial key is gone.
        Assert.Null(CloudValue(copy, TutorialKey));
        Assert.False(SocialManager.tutorialCompleted);
    }

    [Fact]
    public void ConflictShowsTheTimeOfDayOfEachCopy()
    {
        GUIWdCloudConflict conflict = ConflictOnASecondDevice(out _);
        DateTime saved = DateTime.FromBinary(CloudCopy().lastTimeSaved);
        // The hour is zero-padded and followed by "H", so 9:05 shows as "09:05H". The date is
        // day/month/year without padding.
        Assert.Equal(saved.Hour.ToString("00") + ":" + saved.Minute.ToString("00") + "H", conflict.cloudData.lblHour.text);
        Assert.Equal(saved.Day + "/" + saved.Month + "/" + saved.Year, conflict.cloudData.lblDate.text);
    }

    [Fact]
    public void ReadingBackItsOwnCopyRaisesNoConflict()
    {
        StartGame();
        SignIn();
        Cloud.ClearCloudPrefs();
        // The cloud copy was written by this same device, so reading it back is discarded with a
        // log line instead of opening a conflict.
        Cloud.GetCloud();

        Assert.Null(Object.FindObjectOfType<GUIWdCloudConflict>());
        Assert.Contains(Log, line => line.Contains("Discard cloud because"));
        Assert.Null(Cloud.cloudDataPrefs);
    }

    [Fact]
    public void SignInWithAnotherAccountAsksWhichProgressToKeep()
    {
        StartGame();
        SocialManager.tutorialCompleted = true;
        // A different stored Play Games id makes the sign-in a different-user conflict, and the
        // back button is disabled while the player answers.
        Prefs.prefsData.idGooglePlay = "another_player";
        SignIn();
        Assert.False(Singleton<BackButton>.instance.enabled);

        Tap("btnChooseLocal");
        Assert.True(Cloud.disableCloudByConflictUser);
        Assert.False(Cloud.CanSaveCloud());
        // Keeping local progress turns cloud saving off for this conflict, so nothing reaches the
        // cloud.
        Assert.Null(CloudCopy());

        Cloud.disableCloudByConflictUser = false;
        // The flag is cleared by hand so the same question can be shown again and answered the
        // other way.
        Cloud.ShowConflictDifferentUser(null);
        Tap("btnChooseCloud");
        Engine.Run(1f);
        Assert.Equal(PlayGamesLocalUser.LocalPlayerId, Prefs.prefsData.idGooglePlay);
        // Taking the cloud side adopts the signed-in player's id and drops the local tutorial key.
        Assert.DoesNotContain(TutorialKey, Prefs.prefsData.keys);
        Assert.True(Singleton<BackButton>.instance.enabled);
    }

    [Fact]
    public void FailedSignInShowsTheLoginCanceledPopup()
    {
        StartGame();
        // The sign-in fails, so the row stays OFF and the game cannot read cloud data until the
        // login-canceled popup's button retries.
        PlayGamesPlatform.SignInSucceeds = false;
        GUIWdPlayerSettingsCloudSystem row = SignIn();

        Assert.Equal("OFF", row.lbText.text);
        Assert.False(Cloud.canReadData);

        PlayGamesPlatform.SignInSucceeds = true;
        Tap("btnLoginToGoogleServices");
        Assert.Null(Object.FindObjectOfType<GUIWdLoginCanceled>());
        Assert.Equal(PlayGamesLocalUser.LocalPlayerId, Prefs.prefsData.idGooglePlay);
        Assert.NotNull(CloudCopy());
    }

    [Fact]
    public void NothingStartsWithoutConsentOrInternet()
    {
        StartGame();
        // Without the consent flag, tapping the cloud row does not log the player in.
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false);
        SignIn();
        Assert.False(SocialManager.IsPlayerLoged());

        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);
        Application.internetReachability = NetworkReachability.NotReachable;
        SignIn();
        Assert.True(SocialManager.IsPlayerLoged());
        // Offline, the sign-in still succeeds, but no cloud save is allowed or made.
        Assert.False(Cloud.CanSaveCloud());
        Assert.Null(CloudCopy());
    }

    [Fact]
    public void LeaderboardsOpenAfterSignInAndScoresAreReported()
    {
        StartGame();
        SettingsScenes.OpenSettings();
        Tap(SettingsScenes.SettingsPanel + "wdLeaderboards");
        // The leaderboard tap is checked through the Play Games log line it produces.
        Assert.Contains(Log, line => line.Contains("[PlayGames] ShowLeaderboardUI"));

        SocialManager.ReportScoreToLeaderboard1();
        PlayGamesScore score = Assert.Single(PlayGamesPlatform.ReportedScores);
        Assert.Equal("leaderboard1", score.leaderboardID);
        Assert.Equal(60, score.value);
    }

    [Fact]
    public void ACloudSaveThatCannotOpenTheSavedGameEndsTheSaving()
    {
        StartGame();
        // Called without any sign-in, the write must not leave isSaving set, or later saves would
        // see one still running.
        Singleton<CloudManager>.instance.WriteData("{}", TimeSpan.Zero);
        Assert.False(Singleton<CloudManager>.instance.isSaving);
    }
}
