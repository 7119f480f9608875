/*
 * Plays the challenge flow end to end. It covers the top-bar panel and the entry points in free
 * drive, the sprint, radar, search and gymkhana runs, pause and exit, the prize draw on a win, the
 * stored best scores, and the ticket cost with its refill timer. The helpers chain into one path:
 * Drive boots and enters the game, Enter crosses a challenge's entry point and taps play, and Go
 * starts the countdown. Pass fakes crossing a trigger by sending the trigger message with the
 * car's collider. Until and NoExceptions put the logged exceptions into the failure message, and
 * tickets start at five.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ChallengesTests : GameTest
{
    /// <summary>
    /// The ticket balance kept by billing; the tests expect five after a fresh boot.
    /// </summary>
    static int Tickets => Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
    /// <summary>
    /// This can be null before the game scene has built the car, which is why some waits check it.
    /// </summary>
    static CarStatus Car => Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    static GUI_ChallengeController Gui => GUI_ChallengeController.instance;
    /// <summary>
    /// Looks a challenge up by its id and casts it; asking for the wrong subtype throws
    /// InvalidCastException.
    /// </summary>
    static T Info<T>(int id) where T : ChallengeInfo => (T)Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(id);

    /// <summary>
    /// Loaded asks whether an additive challenge scene is in memory; Active also needs the scene to
    /// be the active one with the loading screen gone.
    /// </summary>
    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    static bool Active(string scene) => SceneManager.GetActiveScene().name == scene && Object.FindObjectOfType<LoadingScene>() == null;
    static bool Shown(Component c) => c.gameObject.activeInHierarchy;

    /// <summary>
    /// Joins every logged exception line into the failure message, so a failed test shows what the
    /// game threw.
    /// </summary>
    void NoExceptions()
    {
        string[] errors = Log.Where(line => line.StartsWith("Exception")).ToArray();
        Assert.True(errors.Length == 0, string.Join("\n", errors));
    }

    /// <summary>Runs until the condition holds, or fails with what the game logged wrong.</summary>
    void Until(System.Func<bool> condition, float maxSeconds)
    {
        // Unlike a bare Assert on RunUntil, a failure here lists the logged exceptions and errors.
        bool done = Engine.RunUntil(condition, maxSeconds);
        Assert.True(done, string.Join("\n", Log.Where(line => line.StartsWith("Exception") || line.StartsWith("Error"))));
    }

    static void StartGame()
    {
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
    }

    static void Restart()
    {
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        StartGame();
    }

    static void Drive()
    {
        StartGame();
        Tap("btnGarage");
        Tap("wdDriveButton");
        // Also waits for EntryPointGUILogic, so the entry points' GUI exists before a test crosses
        // one.
        Assert.True(Engine.RunUntil(() => Active("2Game") && Object.FindObjectOfType<EntryPointGUILogic>() != null, 10f));
    }

    /// <summary>Time passes with the game paused, so without physics steps.</summary>
    static void Wait(float seconds, float step)
    {
        // Time.timeScale is set back to 1 afterwards, so the steps that follow run at normal
        // speed.
        Time.timeScale = 0f;
        Engine.Run(seconds, step);
        Time.timeScale = 1f;
    }

    /// <summary>The car drives into the named object's trigger (or, with OnTriggerExit, out of it).</summary>
    static void Pass(string name, string message = "OnTriggerEnter")
    {
        // Sends the message to the child named Trigger, passing the car's first child collider, so
        // no physics step is needed to reach the point.
        GameObject.Find(name).transform.Find("Trigger").SendMessage(message, Car.GetComponentInChildren<Collider>());
    }

    /// <summary>Drives into the challenge's entry point and plays it from the start popup.</summary>
    void Enter(int id)
    {
        Drive();
        Pass("EntryPoint" + id);
        Tap("wdPlayButton");
        // Gui being non-null means the challenge GUI has started; the loading screen must also be
        // gone before the test goes on.
        Until(() => Gui != null && Object.FindObjectOfType<LoadingScene>() == null, 10f);
    }

    /// <summary>The welcome panel's start button, then the countdown until the run starts.</summary>
    void Go()
    {
        Tap("wdStartButton");
        // The run begins once the countdown panel hides, with five seconds allowed at most.
        Until(() => !Gui.pnCountDown.gameObject.activeSelf, 5f);
    }

    /// <summary>The top bar's challenges button.</summary>
    static GUIPnChallengeMain OpenPanel()
    {
        Tap("wdChallenges");
        // The panel is read from the top bar found in the scene.
        return Object.FindObjectOfType<GUIWdTopBar>().pnChallengeMain;
    }

    [Fact]
    public void ThePanelListsTheRotationWithItsTimersTicketsAndPrizes()
    {
        StartGame();
        GUIPnChallengeMain panel = OpenPanel();
        Engine.Frame();

        // The rotation holds challenges 1 to 5. Tickets are full at 5/5, so the all-tickets mark
        // shows instead of the refill timer, and the reset timer has only just started counting
        // down from 24 hours.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, panel.elementos.Select(x => x.challengeID));
        Assert.Equal("events_sprint", panel.challengesArray[0].lbChallengeName.text);
        Assert.Equal(GUIUtils.CHALLENGE_RADAR_ICON, panel.challengesArray[1].icChallenge.text);
        Assert.Equal("5/5", panel.lbTicketsAmount.text);
        Assert.Equal("0.99 EUR", panel.lbTicketsPrice.text);
        Assert.True(Shown(panel.wdAllTickets));
        Assert.False(Shown(panel.wdTicketsCrono));
        Assert.StartsWith("23:59:5", panel.lbChallengeResetCrono.text);

        // The info panel first describes the harbour challenge, with no score yet ("-") and three
        // rewards. Tapping challenge 3 switches it to the market one, whose first reward reads
        // x40.
        GUIWdChallengePanelInfo info = panel.guiWdChallengePanelInfo;
        Assert.Equal("challenge_harbour", info.lbChallengeName.text);
        Assert.Equal("-", info.lbScore.text);
        Assert.Equal(new[] { "x50", "x2", "x4" }, info.guiWdInfoReward.Select(x => x.lbAmount.text));
        Assert.True(Shown(info.wdStartOn));

        Tap("wdChallenge3");
        Assert.Equal("challenge_market", info.lbChallengeName.text);
        Assert.Equal("x40", info.guiWdInfoReward[0].lbAmount.text);
        NoExceptions();
    }

    [Fact]
    public void PlayFromThePanelPaysATicketAndStartsTheChallengeWithTheCarItRequires()
    {
        StartGame();
        // Challenge 5 needs car 2 (GetCarRequirement of CHALLENGE_SPRINT_2 returns 2), so that car
        // is unlocked first.
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(2).Unlock();
        GUIPnChallengeMain panel = OpenPanel();
        Tap("wdChallenge5");
        Tap("wdStartOn");

        // The ticket is paid on the tap, before the challenge scene loads. The game then runs with
        // car 2, the free-drive additive scenes are hidden, and the return point is set to entry 5
        // (index 4 of the entries).
        Assert.Equal(4, Tickets);
        Until(() => Gui != null && Loaded("ChallengeSprint2"), 15f);
        Assert.Equal(2, Car.carID);
        Assert.All(Scene2GameLogic.instance.AditiveScenesIfNotChallengeMode, x => Assert.False(x.activeSelf));
        Assert.Same(Info<SprintChallengeInfo>(5), Gui.challengeInfo);
        Assert.True(Shown(Gui.pnStartChallenge));
        Assert.Equal(GameScenes.Challenges.Entries[4].position, Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position);
        NoExceptions();
    }

    [Fact]
    public void ALockedRequiredCarOrNoTicketLeftStartsNothing()
    {
        StartGame();
        GUIPnChallengeMain panel = OpenPanel();
        // With car 2 locked, the tap raises the car-deny popup and keeps all five tickets.
        Tap("wdChallenge5");
        Tap("wdStartOn");
        Assert.NotNull(Object.FindObjectOfType<GUIWdCarDeny>());
        Assert.Equal(5, Tickets);

        // Spending all five tickets replaces the start button with its disabled form.
        Singleton<ManagerBilling>.instance.Buy(() => { }, new Price(5, CurrencyType.TICKET_CURRENCY));
        Assert.False(Shown(panel.guiWdChallengePanelInfo.wdStartOn));
        Assert.True(Shown(panel.guiWdChallengePanelInfo.wdStartOff));
    }

    [Fact]
    public void AnEntryPointInTheRotationOpensItsStartPopupAndPlayLoadsTheChallenge()
    {
        Drive();
        // Entry point 6 is outside the rotation of 1 to 5, so crossing it leaves the popup hidden.
        Pass("EntryPoint6");
        GUIWdChallengeEntryInfo popup = Object.FindObjectOfType<GUIWdChallengeEntryInfo>();
        Assert.False(Shown(popup.wdChallengeEntryInfo));

        Pass("EntryPoint1");
        Assert.True(Shown(popup.wdChallengeEntryInfo));
        // The popup's name joins the challenge kind and its place; there is no best score yet.
        Assert.Equal("events_sprint challenge_harbour", popup.lbChallengeName.text);
        Assert.Equal("-", popup.lbBestScore.text);
        Assert.Equal("events_best_time", Object.FindObjectOfType<EntryPointGUILogic>().lbMaxScore.text);
        // Holds the icon texts of every entry point's 2D marker, sorted so the check does not
        // depend on find order.
        string[] icons = Object.FindObjectsOfType<GUIChallangeEntryPoint2DElement>().Select(x => x.icChallenge.text).OrderBy(x => x).ToArray();
        Assert.Equal(new[] { "4", "4", "5", "6", "7", "7" }, icons);
        // Leaving the trigger hides the popup again.
        Pass("EntryPoint1", "OnTriggerExit");
        Assert.False(Shown(popup.wdChallengeEntryInfo));

        Pass("EntryPoint1");
        // Crossing again and tapping play spends a ticket, loads the first sprint and puts the car
        // on its start point.
        Tap("wdPlayButton");
        Assert.Equal(4, Tickets);
        Until(() => Gui != null && Loaded("ChallengeSprint1"), 10f);
        Assert.True(Shown(Gui.pnStartChallenge));
        Assert.False(Shown(popup.wdChallengeEntryInfo));
        Assert.Equal(Object.FindObjectOfType<SprintChallenge>().startPoint.position, Car.transform.position);
        NoExceptions();
    }

    [Fact]
    public void AnEntryPointRequiringAnotherCarPaysAndReloadsTheGameWithIt()
    {
        Drive();
        // Car 2 is unlocked after the game scene is already in, so playing challenge 5 costs one
        // ticket and reloads the game with that car.
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(2).Unlock();
        Pass("EntryPoint5");
        Tap("wdPlayButton");

        Assert.Equal(4, Tickets);
        Until(() => Gui != null && Loaded("ChallengeSprint2") && Object.FindObjectOfType<LoadingScene>() == null, 15f);
        Assert.Equal(2, Car.carID);
        Assert.Same(Info<SprintChallengeInfo>(5), Gui.challengeInfo);
    }

    [Fact]
    public void TheRotationMovesOnItsTimer()
    {
        StartGame();
        ManagerChallengeChronometer rotation = Singleton<ManagerChallengeChronometer>.instance;
        // Before the rotation moves, sprint 1 needs no particular car (0) and sprint 2 needs car
        // 2. Radar 2 gives -1, just as sprint 2 does further down once it has left the rotation.
        Assert.Equal(0, rotation.GetCarRequirement("CHALLENGE_SPRINT_1"));
        Assert.Equal(2, rotation.GetCarRequirement("CHALLENGE_SPRINT_2"));
        Assert.Equal(-1, rotation.GetCarRequirement("CHALLENGE_RADAR_2"));

        GUIPnChallengeMain panel = OpenPanel();
        // A paused day in 600-second steps brings challenge 6 in at the front and drops 5. The
        // panel follows the change, and it survives a restart.
        Wait(86400f, 600f);

        Assert.Equal(new[] { 6, 1, 2, 3, 4 }, rotation.managerData.challengeIds);
        Assert.Equal(new[] { 6, 1, 2, 3, 4 }, panel.elementos.Select(x => x.challengeID));
        Assert.Equal("challenge_highway", panel.guiWdChallengePanelInfo.lbChallengeName.text);
        Assert.Equal(-1, rotation.GetCarRequirement("CHALLENGE_SPRINT_2"));
        Restart();
        Assert.Equal(new[] { 6, 1, 2, 3, 4 }, Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds);
        Assert.Equal(0, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement("CHALLENGE_RADAR_2"));
    }

    [Fact]
    public void ASprintTimesItsCheckpointsInOrderAndAFinishWithinTheLimitWins()
    {
        Enter(1);
        // The leaderboard button is checked through the Play Games log line it leaves.
        Tap("wdLeaderboardButton");
        Assert.Contains("Log: [PlayGames] ShowLeaderboardUI leaderboard_challenge_sprint_1", Log);
        Go();
        SprintChallenge sprint = Object.FindObjectOfType<SprintChallenge>();
        Assert.True(Shown(Gui.guiChallengeSprint.pnSprint));
        // Before the run starts, the arrow points at the first waypoint.
        Assert.Same(GameObject.Find("WayPoint1").transform, Gui.guiChallengeSprint.arrowTarget);

        Engine.Run(10f);
        // Crossing waypoint 2 out of order records no checkpoint; the arrow moves on only after
        // waypoint 1.
        Pass("WayPoint2");
        Assert.Empty(sprint.challengeScore.checkpoints);
        Pass("WayPoint1");
        Assert.Same(GameObject.Find("WayPoint2").transform, Gui.guiChallengeSprint.arrowTarget);
        Engine.Run(5f);
        Pass("WayPoint2");
        Engine.Run(5f);
        Pass("WayPoint3");

        // The split times are 10, 5 and 5 seconds, so the total is about 20 and inside the limit.
        // The win pauses the game, saves the time, shows it with one row per checkpoint, and
        // reports it to the leaderboard in its time format.
        float[] partials = sprint.challengeScore.checkpoints.Select(x => x.partialtime).ToArray();
        Assert.Equal(3, partials.Length);
        Assert.InRange(partials[0], 9.9f, 10.1f);
        Assert.InRange(partials[1], 4.9f, 5.1f);
        Assert.InRange(partials[2], 4.9f, 5.1f);
        Assert.True(Shown(Gui.pnChallengeWin));
        Assert.Equal(0f, Time.timeScale);
        SprintChallengeInfo info = Info<SprintChallengeInfo>(1);
        Assert.True(info.completed);
        Assert.Equal(sprint.challengeScore.time, info.scoreInfo.time);
        Assert.InRange(info.scoreInfo.time, 19.9f, 20.1f);
        Assert.Equal(Converter.SecondsToRaceTime(info.scoreInfo.time, true), Gui.guiPnChallengeFinish_win.lbScore.text);
        Assert.Equal(3, Gui.guiPnChallengeFinish_win.wdScoreGridSprint.transform.childCount);
        Assert.Contains(PlayGamesPlatform.ReportedScores, x => x.leaderboardID == "leaderboard_challenge_sprint_1" && x.value == SocialHelper.convertToTimeFormat(info.scoreInfo.time));
        NoExceptions();
    }

    [Fact]
    public void ASprintOutOfTimeLosesWithTheMissedCheckpointsDashedAndKeepsTheBest()
    {
        Enter(1);
        Go();
        // Only waypoint 1 is reached, so the run goes on until the 60-second limit ends it as a
        // loss.
        Engine.Run(10f);
        Pass("WayPoint1");
        Until(() => Shown(Gui.pnChallengeLose), 55f);

        SprintChallenge sprint = Object.FindObjectOfType<SprintChallenge>();
        Assert.Equal(new[] { "1", "2", "3" }, sprint.challengeScore.checkpoints.Select(x => x.checkpointname));
        // Missed checkpoints keep -1 as their split time and are drawn as "--:--". A lost run
        // stores no score ("-") and reports nothing.
        Assert.Equal(new[] { -1f, -1f }, sprint.challengeScore.checkpoints.Skip(1).Select(x => x.partialtime));
        Assert.Equal(new[] { "--:--", "--:--" }, Gui.guiPnChallengeFinish_lose.GetComponentsInChildren<GUIWdSprintTrack>().Skip(1).Select(x => x.lbTime.text));
        Assert.Equal(60f, sprint.challengeScore.time);
        Assert.False(Info<SprintChallengeInfo>(1).completed);
        Assert.Equal("-", Info<SprintChallengeInfo>(1).GetChallengeScore());
        Assert.Empty(PlayGamesPlatform.ReportedScores);
        NoExceptions();
    }

    [Fact]
    public void ARadarAveragesTheSpeedsOfItsTrapsAgainstTheMinimumAndARetryPaysAgain()
    {
        Enter(2);
        Go();
        // Each trap's name comes from how many checkpoints already exist, so the next unreached
        // trap is crossed. The speed is set just before crossing so the trap can read it.
        foreach (float speed in new[] { 12f, 18f, 15f })
        {
            Engine.Run(5f);
            Car.carRigidbody.velocity = new Vector3(0f, 0f, speed);
            Pass("RadarPoint" + (Object.FindObjectOfType<RadarChallenge>().challengeScore.checkpoints.Count + 1));
        }
        RadarChallengeInfo info = Info<RadarChallengeInfo>(2);
        Assert.True(Shown(Gui.pnChallengeLose));
        Assert.Equal(new[] { 12f, 18f, 15f }, Object.FindObjectOfType<RadarChallenge>().challengeScore.checkpoints.Select(x => x.speedMark));
        // 12, 18 and 15 average 15, which is below the minimum of 20 checked in the best-score
        // test, so the run is a loss.
        Assert.Equal(15f, info.scoreInfo.averageSpeed);
        Assert.False(info.completed);
        Assert.Equal(4, Tickets);

        // Retry charges another ticket (4 to 3) and restores normal time after the paused loss
        // screen.
        Tap("wdRetryOn");
        Assert.Equal(3, Tickets);
        Until(() => Gui != null && Shown(Gui.pnStartChallenge) && Object.FindObjectOfType<LoadingScene>() == null, 10f);
        Assert.Equal(1f, Time.timeScale);
        Go();
        foreach (float speed in new[] { 25f, 20f, 30f })
        {
            Engine.Run(5f);
            Car.carRigidbody.velocity = new Vector3(0f, 0f, speed);
            Pass("RadarPoint" + (Object.FindObjectOfType<RadarChallenge>().challengeScore.checkpoints.Count + 1));
        }
        Assert.True(Shown(Gui.pnChallengeWin));
        // 25, 20 and 30 average 25, which wins; the score is shown in the current speed units.
        Assert.Equal(25f, info.scoreInfo.averageSpeed);
        Assert.True(info.completed);
        Assert.Equal(Converter.MSToCurrentUnits(25f, true), Gui.guiPnChallengeFinish_win.lbScore.text);
        Assert.Equal(3, Gui.guiPnChallengeFinish_win.wdScoreGridRadar.transform.childCount);
        NoExceptions();
    }

    [Fact]
    public void SearchTargetsAddTrapsSubtractAndTheTotalIsJudgedWhenTimeIsUp()
    {
        Enter(3);
        Go();
        // The trap comes first and Target1 is hit twice. The asserted counts are three positive
        // hits for 60 points and one trap for -20, with a total of 60.
        foreach (string prop in new[] { "Trap", "Target1", "Target2", "Target1", "Target3" })
        {
            Engine.Run(2f);
            Car.SendMessage("OnTriggerEnter", GameObject.Find(prop).GetComponent<Collider>());
        }
        SearchChallenge search = Object.FindObjectOfType<SearchChallenge>();
        Assert.Equal((3, 60f, 1, -20f, 60f), (search.challengeScore.positiveHits, search.challengeScore.positivePoints, search.challengeScore.negativeHits, search.challengeScore.negativePoints, search.challengeScore.points));
        Assert.Equal("60", Gui.guiChallengeSearch.gUIPnSearch.lbTotalScore.text);
        Assert.False(Shown(Gui.pnChallengeWin));

        // The run is not judged until time runs out; only then does the win show and the total get
        // stored.
        Until(() => Shown(Gui.pnChallengeWin), 55f);
        Assert.True(Info<SearchChallengeInfo>(3).completed);
        Assert.Equal(60f, Info<SearchChallengeInfo>(3).scoreInfo.points);
        Assert.Equal(("3", "1"), (Gui.guiPnChallengeFinish_win.lbTargets.text, Gui.guiPnChallengeFinish_win.lbTraps.text));
        NoExceptions();
    }

    [Fact]
    public void GymkhanaStuntsScoreInCombosBankedWithTheirMultiplier()
    {
        Enter(4);
        Go();
        ScoreGymkhanaChallengeInfo score = Object.FindObjectOfType<StuntReaderGymkhana>().challengeScore;
        // 155 collisions, one per 0.02-second frame, are asserted to raise the multiplier to 2.
        for (int i = 0; i < 155; i++)
        {
            Car.SendMessage("OnCollisionEnter", new Collision());
            Engine.Frame(0.02f);
        }
        Assert.Equal(2f, score.multiplier);

        Wheel wheel = Car.GetComponentInChildren<Wheel>();
        // Two 3-second jumps with the wheel off the ground, each followed by two grounded frames,
        // score about 1500 in all.
        for (int jump = 0; jump < 2; jump++)
        {
            wheel.grounded = false;
            Engine.Run(3f);
            wheel.grounded = true;
            Engine.Frames(2);
        }
        Assert.InRange(score.jumpScore, 1490f, 1510f);
        // A sideways-plus-forward velocity held for 2 seconds counts as a drift worth 80 to 90.
        // The combo waits in partialPoints, with nothing banked yet.
        Car.carRigidbody.velocity = Car.transform.right * 6f + Car.transform.forward * 6f;
        Engine.Run(2f);
        Car.carRigidbody.velocity = Vector3.zero;
        Engine.Frames(2);
        Assert.InRange(score.driftScore, 80f, 90f);
        float combo = score.jumpScore + score.driftScore;
        Assert.Equal(combo, score.partialPoints);
        Assert.Equal(0f, score.totalPoints);

        // After 4.5 more seconds the combo is banked times the multiplier, the partial points
        // clear, and the multiplier falls back to 1.
        Engine.Run(4.5f);
        Assert.Equal((combo * 2f, 0f, 1f), (score.totalPoints, score.partialPoints, score.multiplier));
        Assert.Equal(score.totalPoints.ToString("N0", GUIUtils.instance.ci), Gui.guiChallengeGymkana.lbTotalPoints.text);

        // At the end the banked total is stored as the score; the finish panel shows the jump
        // value and hides the speed one.
        Until(() => Shown(Gui.pnChallengeWin), 60f);
        GymkhanaChallengeInfo info = Info<GymkhanaChallengeInfo>(4);
        Assert.True(info.completed);
        Assert.Equal(combo * 2f, info.scoreInfo.totalPoints);
        Assert.Equal(score.jumpScore.ToString("N0", GUIUtils.instance.ci), Gui.guiPnChallengeFinish_win.wdJump.GetComponent<GUIWdGymkhanaPartialResult>().lbValue.text);
        Assert.False(Shown(Gui.guiPnChallengeFinish_win.wdSpeed));
        NoExceptions();
    }

    [Fact]
    public void PauseStopsTheRunUntilContinueAndExitGoesBackToFreeDriveAtTheEntryPoint()
    {
        Enter(1);
        Go();
        Engine.Run(5f);
        CountDownTimer chronometer = Object.FindObjectOfType<CountDownTimer>();
        GUIPnChallengePausePanel pause = Gui.pnChallengePause.GetComponent<GUIPnChallengePausePanel>();

        // Pausing sets time to zero, so the countdown holds still for 3 seconds. After continue,
        // one second takes about one second off it.
        Tap("wdPauseButton");
        Assert.True(Shown(pause));
        Assert.Equal(0f, Time.timeScale);
        float left = chronometer.GetRemainingTime();
        Engine.Run(3f);
        Assert.Equal(left, chronometer.GetRemainingTime());
        Tap("wdContinueButton");
        Engine.Run(1f);
        Assert.InRange(chronometer.GetRemainingTime(), left - 1.05f, left - 0.95f);

        Tap("wdPauseButton");
        // Exit unloads the challenge scene and restores time and the free-drive state. It puts the
        // car back at entry point 1, shows that entry point again, and does not refund the spent
        // ticket.
        Tap("wdExitButton");
        Until(() => Gui == null && !Loaded("ChallengeSprint1"), 5f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Scene2GameLogic.instance.onChallenge);
        Assert.False(Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode);
        Assert.Equal(GameScenes.Challenges.Entries[0].position, Car.transform.position);
        Assert.True(GameObject.Find("EntryPoint1").transform.Find("Visuals").gameObject.activeSelf);
        Assert.All(Scene2GameLogic.instance.AditiveScenesIfNotChallengeMode, x => Assert.True(x.activeSelf));
        Assert.Equal(4, Tickets);
        NoExceptions();
    }

    /// <summary>A sprint, radar or search without a stunt reader, as StartChallenge allows, still exits back to free drive.</summary>
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void ASprintRadarOrSearchWithoutAStuntReaderExitsToFreeDrive(int id)
    {
        Enter(id);
        if (id == 1) Object.FindObjectOfType<SprintChallenge>().stuntReader = null;
        else if (id == 2) Object.FindObjectOfType<RadarChallenge>().stuntReader = null;
        else Object.FindObjectOfType<SearchChallenge>().stuntReader = null;
        Go();

        Tap("wdPauseButton");
        Tap("wdExitButton");
        Until(() => Gui == null, 5f);
        Assert.False(Scene2GameLogic.instance.onChallenge);
        // The car returns to the entry of the challenge just played, at index id - 1.
        Assert.Equal(GameScenes.Challenges.Entries[id - 1].position, Car.transform.position);
        NoExceptions();
    }

    [Fact]
    public void DuringAChallengeAnotherEntryPointOffersNothingAndTheFreeDriveObjectsAreOff()
    {
        Enter(1);
        Go();
        // During a run, another entry point shows no popup and charges nothing, and no
        // BluePrintSpawner, BulleEyeSpawner or PhotoEntryPointBehaviour object exists.
        Pass("EntryPoint2");
        Assert.False(Shown(Object.FindObjectOfType<GUIWdChallengeEntryInfo>().wdChallengeEntryInfo));
        Assert.Equal(4, Tickets);
        Assert.Equal((0, 0, 0), (Object.FindObjectsOfType<BluePrintSpawner>().Length, Object.FindObjectsOfType<BulleEyeSpawner>().Length, Object.FindObjectsOfType<PhotoEntryPointBehaviour>().Length));
    }

    /// <summary>Runs the sprint through its checkpoints, each after the given seconds; the balances of its prizes' currencies before and after.</summary>
    (int[] before, int[] after) WinSprint(float secondsBetween)
    {
        Go();
        // Balances are read per prize currency in the order of the roulette list; AssertOnlyGiven
        // relies on that same order.
        CurrencyType[] kinds = Info<SprintChallengeInfo>(1).slotsThimblerig.GetRoulettePrizeList().Select(x => x.currencyType).ToArray();
        int[] before = kinds.Select(Singleton<ManagerBilling>.instance.GetBalance).ToArray();
        foreach (string point in new[] { "WayPoint1", "WayPoint2", "WayPoint3" })
        {
            Engine.Run(secondsBetween);
            Pass(point);
        }
        Assert.True(Shown(Gui.pnChallengeWin));
        return (before, kinds.Select(Singleton<ManagerBilling>.instance.GetBalance).ToArray());
    }

    static void AssertOnlyGiven(Prize prize, int amount, (int[] before, int[] after) balances)
    {
        Prize[] prizes = Info<SprintChallengeInfo>(1).slotsThimblerig.GetRoulettePrizeList().ToArray();
        Assert.Contains(prizes, x => x.name == prize.name);
        for (int i = 0; i < prizes.Length; i++)
        {
            // Each currency must grow by the amount only where the prize's name matches, so no
            // other prize is paid.
            Assert.Equal(balances.before[i] + (prizes[i].name == prize.name ? amount : 0), balances.after[i]);
        }
    }

    [Fact]
    public void AWinGivesOneOfThePrizesHalvedOnceTheChallengeWasCompletedAndTheBestIsKeptOverARestart()
    {
        Enter(1);
        (int[] before, int[] after) balances = WinSprint(8f);
        // The first win, with 8 seconds between points (about 24 seconds in all), pays the drawn
        // prize in full.
        Prize first = Singleton<ManagerThimblerig>.instance.lastPrize;
        AssertOnlyGiven(first, first.amount, balances);
        float best = Info<SprintChallengeInfo>(1).scoreInfo.time;

        Tap("wdRetryOn");
        Until(() => Gui != null && Shown(Gui.pnStartChallenge) && Object.FindObjectOfType<LoadingScene>() == null, 10f);
        // A second win, 10 seconds apart (about 30 seconds), pays the prize halved and rounded up,
        // so 5 gives 3. The slower time does not replace the best one.
        balances = WinSprint(10f);
        Prize second = Singleton<ManagerThimblerig>.instance.lastPrize;
        Prize drawn = Info<SprintChallengeInfo>(1).slotsThimblerig.GetRoulettePrizeList().Find(x => x.name == second.name);
        Assert.Equal(Mathf.CeilToInt(drawn.amount / 2f), second.amount);
        AssertOnlyGiven(second, second.amount, balances);
        Assert.Equal(best, Info<SprintChallengeInfo>(1).scoreInfo.time);
        Assert.Equal(Converter.SecondsToRaceTime(best, true), Gui.guiPnChallengeFinish_win.lbMaxScore.text);

        // Completion and the best time must survive a restart.
        Restart();
        Assert.True(Info<SprintChallengeInfo>(1).completed);
        Assert.Equal(best, Info<SprintChallengeInfo>(1).scoreInfo.time);
        Assert.Equal(Converter.SecondsToRaceTime(best, true), Info<SprintChallengeInfo>(1).GetChallengeScore());
        NoExceptions();
    }

    [Fact]
    public void TheBestScoreKeepsTheBetterRunAndACompletedOneFirst()
    {
        StartGame();
        SprintChallengeInfo sprint = Info<SprintChallengeInfo>(1);
        // A completed run ranks above a faster incomplete one, so 30 is passed over; among the
        // completed runs, 35 beats 40 and 45.
        foreach ((float time, bool completed) in new[] { (30f, false), (40f, true), (45f, true), (35f, true) })
        {
            sprint.UpdateScore(new ScoreSprintChallengeInfo { time = time, completed = completed });
        }
        Assert.Equal(35f, sprint.scoreInfo.time);

        RadarChallengeInfo radar = Info<RadarChallengeInfo>(2);
        // The radar minimum is exactly 20. Among completed runs the higher average is kept, so 21
        // beats 20.5, and it also beats the incomplete 25.
        Assert.False(radar.CheckComplete(new ScoreRadarChallengeInfo { averageSpeed = 19.9f }));
        Assert.True(radar.CheckComplete(new ScoreRadarChallengeInfo { averageSpeed = 20f }));
        foreach ((float speed, bool completed) in new[] { (15f, false), (12f, false), (21f, true), (25f, false), (20.5f, true) })
        {
            radar.UpdateScore(new ScoreRadarChallengeInfo { averageSpeed = speed, time = 10f, completed = completed });
        }
        Assert.Equal((21f, true), (radar.scoreInfo.averageSpeed, radar.completed));

        SearchChallengeInfo search = Info<SearchChallengeInfo>(3);
        Assert.Equal((false, true), (search.CheckComplete(new ScoreSearchChallengeInfo { points = 49f }), search.CheckComplete(new ScoreSearchChallengeInfo { points = 50f })));
        GymkhanaChallengeInfo gymkhana = Info<GymkhanaChallengeInfo>(4);
        // Changing the run after UpdateScore must leave the stored 2500 unchanged, so the stored
        // score does not follow later changes to the run object.
        ScoreGymkhanaChallengeInfo run = new ScoreGymkhanaChallengeInfo { totalPoints = 2500f };
        Assert.True(gymkhana.CheckComplete(run));
        gymkhana.UpdateScore(run);
        run.totalPoints = 9000f;
        Assert.Equal(2500f, gymkhana.scoreInfo.totalPoints);

        Restart();
        Assert.Equal(35f, Info<SprintChallengeInfo>(1).scoreInfo.time);
        Assert.Equal((21f, true), (Info<RadarChallengeInfo>(2).scoreInfo.averageSpeed, Info<RadarChallengeInfo>(2).completed));
        // After a restart the sprint, radar and gymkhana bests come back. Search stays incomplete,
        // since only CheckComplete was called on it.
        Assert.Equal(2500f.ToString("N0", GUIUtils.instance.ci), Info<GymkhanaChallengeInfo>(4).GetChallengeScore());
        Assert.False(Info<SearchChallengeInfo>(3).completed);
    }

    [Fact]
    public void SpentTicketsComeBackOneAtATimeOnTheirTimerUpToFive()
    {
        StartGame();
        ManagerTickets tickets = Singleton<ManagerTickets>.instance;
        int refills = 0;
        // The count is kept in a local that outlives the restart below, and the handler is
        // subscribed again after it.
        ManagerTickets.OnTicketsAvaliable += () => refills++;
        Singleton<ManagerBilling>.instance.Buy(() => { }, new Price(2, CurrencyType.TICKET_CURRENCY));
        Assert.Equal(3, Tickets);
        // Spending 2 leaves 3 and starts a 1200-second timer. At 1190 seconds no ticket has come
        // back yet; at 1210 one has.
        Assert.Equal(1200f, tickets.chronoTickets.data.timeLeft);

        Wait(1190f, 10f);
        Assert.Equal(3, Tickets);
        Wait(20f, 10f);
        Assert.Equal((4, 1), (Tickets, refills));
        Restart();
        ManagerTickets.OnTicketsAvaliable += () => refills++;
        // After the restart, the next ticket's timer reads between 1180 and 1200. An hour then
        // brings the fifth ticket, making two refills in all, and once full the timer reports
        // itself available.
        Assert.InRange(Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft, 1180f, 1200f);
        Wait(3600f, 60f);
        Assert.Equal((5, 2), (Tickets, refills));
        Assert.True(Singleton<ManagerTickets>.instance.chronoTickets.data.isAvailable);
    }

    [Fact]
    public void TheRefillPurchaseFillsTheTicketsOnlyOncePaid()
    {
        StartGame();
        // Spending 4 leaves 1, so the panel shows 1/5 and the refill timer.
        Singleton<ManagerBilling>.instance.Buy(() => { }, new Price(4, CurrencyType.TICKET_CURRENCY));
        GUIPnChallengeMain panel = OpenPanel();
        Assert.Equal("1/5", panel.lbTicketsAmount.text);
        Assert.True(Shown(panel.wdTicketsCrono));

        // Before the product is marked paid, a refill changes nothing. Once it is paid, the
        // tickets fill to 5, and the panel and the ticket timer object update.
        panel.RefillTickets();
        Assert.Equal(1, Tickets);
        AppStore.SetPaid("com.aim.cars.tickets");
        panel.RefillTickets();

        Assert.Equal(5, Tickets);
        Assert.Equal("5/5", panel.lbTicketsAmount.text);
        Assert.NotNull(GameObject.Find("pnTicketTimer(Clone)"));
        NoExceptions();
    }
}
