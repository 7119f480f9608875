/*
 * Runs the game headlessly through Engine and GameScenes to check the three mission slots of
 * MissionsManager. The tests cover assignment at start, progress from driving, stunts and jump
 * zones, and claiming with or without a video. They also cover skipping, time-outs while the app
 * is away, the main-menu panel and in-game HUD, and persistence over a restart. Each test starts
 * through StartGame, which can prune the mission table so chosen ids fill the slots, then reaches
 * the panel by tapping paths rooted at the top bar. Time away is faked by rewriting ManagerTime's
 * saved last time between a pause and a resume, and payouts are checked as differences in the
 * hard-currency balance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class MissionsTests : GameTest
{
    static MissionsManager Missions => Singleton<MissionsManager>.instance;
    /// <summary>
    /// Read before and after an action so each test compares differences and never depends on the
    /// starting balance.
    /// </summary>
    static int Gold => Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);

    /// <summary>
    /// The menu counts as ready only when its scene is active and no LoadingScene remains, since
    /// the scene name alone is already set while loading still runs.
    /// </summary>
    static bool MainMenuShown() =>
        SceneManager.GetActiveScene().name == "1MainMenu" && Object.FindObjectOfType<LoadingScene>() == null;

    /// <summary>
    /// Starts the game; with mission ids, the slots draw from those only (one per slot pins it).
    /// </summary>
    static void StartGame(params int[] missionIds)
    {
        GameScenes.Start();
        // With no ids the full mission table is kept, which is how Restart brings back saved slots
        // without pruning.
        if (missionIds.Length > 0)
        {
            // The pruning happens right after GameScenes.Start and before RunUntil runs any
            // frames, so the slots can only draw from the remaining missions; each id still lands
            // in a slot that its own slotAssign allows.
            Singleton<EconomyManager>.instance.missionDAO.missions.RemoveAll(m => !missionIds.Contains(m.id));
        }
        Assert.True(Engine.RunUntil(MainMenuShown, 20f));
    }

    static void Restart()
    {
        // Reset reloads from the two game assemblies, so whatever the next start sees must come
        // from saved preferences.
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        StartGame();
    }

    /// <summary>The top bar's missions button; the panel it opens.</summary>
    static GUIWdMissionsController OpenMissions()
    {
        Tap("wdMissions");
        // The controller is taken from the top bar's pnMissions rather than from the tapped
        // button, because the button and the panel are different objects.
        return GUIWdTopBar.instance.pnMissions.GetComponent<GUIWdMissionsController>();
    }

    /// <summary>Taps a button of the top bar's missions panel, by its path in the panel.</summary>
    static void TapPanel(string path) =>
        Tap(GUIWdTopBar.instance.transform.root.name + "/PersistentElements/wdTopBar/pnMissions/" + path);

    /// <summary>The missions panel's drive button.</summary>
    static void GoToDrive()
    {
        OpenMissions();
        TapPanel("wdDriveButton");
        // Callers that look up StuntReaderFreeMode or MissionRecorder rely on this wait for a
        // CarStatus with no loading screen left.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<CarStatus>() != null && Object.FindObjectOfType<LoadingScene>() == null, 20f));
    }

    /// <summary>Drives; the game scene's reader of the car's stunts.</summary>
    static StuntReaderFreeMode DriveAndRecord()
    {
        GoToDrive();
        return Object.FindObjectOfType<StuntReaderFreeMode>();
    }

    /// <summary>The game is put away and comes back after the given time, as ManagerTime sees it.</summary>
    static void CloseFor(TimeSpan time)
    {
        // The preference is written after the pause, so nothing stored on pausing can replace it,
        // and before the resume, which reads it. It holds now minus the span as DateTime binary
        // text in invariant culture, so the resume measures exactly that span as elapsed.
        Engine.ApplicationPause(true);
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_ManagerTime_LAST_TIME",
            DateTime.Now.Subtract(time).ToBinary().ToString(CultureInfo.InvariantCulture));
        Engine.ApplicationPause(false);
    }

    /// <summary>Reports the mission's target (once for amounts, as often as needed for counts).</summary>
    static void Complete(MissionSlot slot)
    {
        // The loop ends only when the state leaves IN_PROGRESS, so a slot already WAITING or
        // COMPLETED is left untouched.
        while (slot.data.missionDataPrefs.state == MissionState.IN_PROGRESS)
        {
            slot.mission.RecordProgress(slot.mission.missionData.targetValue);
        }
    }

    /// <summary>
    /// Only exception or error lines that mention Mission fail the test; other logged errors are
    /// tolerated.
    /// </summary>
    static void AssertNoMissionErrors(List<string> log) =>
        Assert.DoesNotContain(log, line => (line.StartsWith("Exception") || line.StartsWith("Error")) && line.Contains("Mission"));

    // ---- the jobs ----

    [Fact]
    public void TheThreeSlotsGetAMissionOfTheirOwnAtStart()
    {
        StartGame();

        // Each slot is checked for several rules. It must be in progress, and it must share one
        // prefs object with its mission, so progress the mission records shows in the slot. Its
        // SlotID must overlap the mission's slotAssign (positive dot product), and it must carry
        // the first reward's amount. Its timer must have started at timeGame with up to 30 s
        // already spent during start-up.
        foreach (MissionSlot slot in new[] { Missions.slot1, Missions.slot2, Missions.slot3 })
        {
            Assert.Equal(MissionState.IN_PROGRESS, slot.data.missionDataPrefs.state);
            Assert.Same(slot.data.missionDataPrefs, slot.mission.missionDataPrefs);
            Assert.True(Vector3.Dot(slot.mission.missionData.slotAssign, slot.SlotID) > 0);
            Assert.Equal(slot.mission.missionData.rewards[0].amount, slot.data.missionDataPrefs.rewardData.amount);
            Assert.InRange(slot.data.timeLeft, slot.mission.missionData.timeGame - 30, slot.mission.missionData.timeGame);
        }
        Assert.False(Missions.MissionReadyToClaim());
        AssertNoMissionErrors(Log);
    }

    [Fact]
    public void DrivingInFreeDriveAdvancesTheDriveMission()
    {
        // Ids 1, 5 and 10 end up in slots 1, 2 and 3. Later asserts show slot 1 as the 3000-target
        // DRIVEN_DISTANCE mission, slot 2 as a count to 5, and slot 3 as JUMP_TRUCK.
        StartGame(1, 5, 10);
        GoToDrive();
        Assert.Same(Object.FindObjectOfType<MissionRecorder>(), Missions.missionRecorder);

        // Setting 20 along z for 2 s gives about 40 driven; the 35 to 45 band allows for the
        // frames at either end. Slot 2's mission is not a distance one and must stay at zero.
        Object.FindObjectOfType<CarStatus>().GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        Engine.Run(2f);

        Assert.InRange(Missions.slot1.data.missionDataPrefs.currentValue, 35f, 45f);
        Assert.Equal(0f, Missions.slot2.data.missionDataPrefs.currentValue);
    }

    [Fact]
    public void ClaimingPaysTheRewardOnceAndTheSlotWaitsForTheNext()
    {
        StartGame(1, 5, 10);
        int gold = Gold;
        Complete(Missions.slot1);
        GUIWdMissionSlotController slot = OpenMissions().missionSlots[0];
        // Half a second lets the panel refresh its slot widgets before the claim buttons are
        // checked.
        Engine.Run(0.5f);
        Assert.True(slot.wdClaimButtons.gameObject.activeSelf);

        TapPanel("wdMissionSlot1/wdClaimButtons/btClaim");
        // The buttons hide at once on the tap, while the payout is only checked after the
        // following run.
        Assert.False(slot.wdClaimButtons.gameObject.activeSelf);
        Engine.Run(0.5f);

        Assert.Equal(gold + 50, Gold);
        Assert.Equal(MissionState.WAITING, Missions.slot1.data.missionDataPrefs.state);
        // The slot now waits 3600 s for its next mission; the 2 s margin covers the half-second
        // run and frame timing.
        Assert.InRange(Missions.slot1.data.timeLeft, 3598f, 3600f);
        Assert.True(slot.wdNextMission.gameObject.activeSelf);
        // A further second with no tap must leave the balance unchanged, which proves the reward
        // is paid once.
        Engine.Run(1f);
        Assert.Equal(gold + 50, Gold);
    }

    [Fact]
    public void ClaimingAfterAVideoPaysTwice()
    {
        StartGame(1, 5, 10);
        int gold = Gold;
        Complete(Missions.slot2);
        OpenMissions();
        Engine.Run(0.5f);

        // The x2 button goes through an incentive video. The log line with IncentivedVideoPlayed
        // and CURRENCY_X2 shows that path was taken, and the pay of 100 is twice the 50 of a plain
        // claim.
        TapPanel("wdMissionSlot2/wdClaimButtons/btClaimX2");
        Engine.Run(1f);

        Assert.Equal(gold + 100, Gold);
        Assert.Equal(MissionState.WAITING, Missions.slot2.data.missionDataPrefs.state);
        Assert.Contains(Log, line => line.Contains("IncentivedVideoPlayed") && line.Contains("CURRENCY_X2"));
    }

    [Fact]
    public void SkippingAfterAVideoEndsTheMissionWithoutPay()
    {
        StartGame(1, 5, 10);
        int gold = Gold;
        GUIWdMissionSlotController slot = OpenMissions().missionSlots[2];
        Engine.Run(0.5f);
        Assert.True(slot.wdSkipButton.gameObject.activeSelf);

        // Skipping slot 3 while it is still in progress pays nothing, moves it to WAITING and
        // swaps the skip button for the next-mission label.
        TapPanel("wdMissionSlot3/wdSkipButton");
        Engine.Run(0.5f);

        Assert.Equal(gold, Gold);
        Assert.Equal(MissionState.WAITING, Missions.slot3.data.missionDataPrefs.state);
        Assert.False(slot.wdSkipButton.gameObject.activeSelf);
        Assert.True(slot.lbNextMission.gameObject.activeSelf);
    }

    [Fact]
    public void AMissionOutOfTimeWaitsAndIsReplaced()
    {
        StartGame(1, 5, 10);
        MissionSlot slot = Missions.slot1;
        int timedOut = 0;
        // The event is static, so this handler counts timeouts raised by any slot during the test.
        MissionSlot.OnMissionSlotTimeOut += s => timedOut++;

        // Worked through with the numbers asserted here: of the 16200 s away, slot 1's 14400 s
        // mission uses the first part. The remaining 1800 s go into the 3600 s wait, which leaves
        // about 1800 s.
        CloseFor(TimeSpan.FromHours(4.5));
        Assert.Equal(MissionState.WAITING, slot.data.missionDataPrefs.state);
        Assert.InRange(slot.data.timeLeft, 1790f, 1810f);
        Assert.Equal(3, timedOut);

        // One hour more finishes the remaining 1800 s of waiting. A fresh mission then starts at
        // zero and runs for the other 1800 s, leaving about 14400 - 1800 = 12600 s.
        CloseFor(TimeSpan.FromHours(1));
        Assert.Equal(MissionState.IN_PROGRESS, slot.data.missionDataPrefs.state);
        Assert.Equal(0f, slot.data.missionDataPrefs.currentValue);
        Assert.InRange(slot.data.timeLeft, 14400f - 1810f, 14400f - 1790f);
    }

    [Fact]
    public void ThePanelShowsTheSlotsInTheMainMenu()
    {
        StartGame(1, 5, 10);
        // 1500 of the 3000 target shows as "1.5 km / 3 km" and fills the bar to 0.5.
        Missions.slot1.mission.RecordProgress(1500f);
        GUIWdMissionsController panel = OpenMissions();
        Engine.Run(0.5f);

        GUIWdMissionSlotController first = panel.missionSlots[0];
        Assert.Equal("1.5 km / 3 km", first.lbProgress.text);
        Assert.Equal(0.5f, first.spFill.fillAmount, 3);
        Assert.Equal(Missions.slot1.GetTime(), first.lbChronometer.text);
        Assert.Equal(GUIUtils.MissionToKey(MissionType.DRIVEN_DISTANCE), first.lbMissionName.text);
        Assert.Equal("50", first.lbRewardAmount.text);
        Assert.Equal("0 / 5", panel.missionSlots[1].lbProgress.text);

        TapPanel("wdViewCarButton");
        // The view-car button closes the whole panel.
        Assert.False(panel.gameObject.activeSelf);
        AssertNoMissionErrors(Log);
    }

    [Fact]
    public void InTheGameTheHudShowsTheSlotsAndThePauseTopBarOpensMissionsChallengesAndSettings()
    {
        StartGame(1, 5, 10);
        GoToDrive();
        int gold = Gold;
        Complete(Missions.slot2);
        Engine.Run(1f);
        // Two missions controllers exist in the game scene. The HUD is the one with isInGAME set,
        // and Single fails unless exactly one matches.
        GUIWdMissionsController hud = Object.FindObjectsOfType<GUIWdMissionsController>().Single(p => p.isInGAME);
        // A completed slot shows "%" as its icon, while a running one shows its mission type's
        // icon key.
        Assert.Equal("%", hud.missionSlotsGame[1].lbIcon.text);
        Assert.Equal(GUIUtils.instance.GetIconKeyFromMission(MissionType.DRIVEN_DISTANCE), hud.missionSlotsGame[0].lbIcon.text);

        Tap("wdMissionsGame");
        // Opening missions from the HUD pauses the game by setting timeScale to zero.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GUIWdTopBar.instance.pnMissions.gameObject.activeInHierarchy);
        // The pause top bar must switch among the challenges, settings and missions panels, and a
        // claim still works from the reopened missions panel.
        Tap("wdChallenges");
        Assert.True(GUIWdTopBar.instance.pnChallengeMain.gameObject.activeInHierarchy);
        Tap("wdSettings");
        Assert.True(GUIWdTopBar.instance.pnSettings.GetComponentInChildren<GUIWdPlayerSettingsQuality>().gameObject.activeInHierarchy);
        Tap("wdMissions");
        TapPanel("wdMissionSlot2/wdClaimButtons/btClaim");
        Engine.Run(0.5f);

        Assert.Equal(gold + 50, Gold);
        Assert.Equal(MissionState.WAITING, Missions.slot2.data.missionDataPrefs.state);
        AssertNoMissionErrors(Log);
    }

    [Fact]
    public void ProgressAndStateSurviveARestart()
    {
        StartGame(1, 5, 10);
        Missions.slot1.mission.RecordProgress(1000f);
        Complete(Missions.slot2);
        // Slot 3 is moved to WAITING the way the skip button does, without any tap.
        Missions.slot3.MissionTimeOut(Analitycs_MISSION_TYPE.SKIP, false);
        Engine.Run(1.5f);

        Restart();

        // Each slot keeps its value, state and mission type over the restart, and COMPLETED slot 2
        // still counts as ready to claim.
        Assert.Equal(1000f, Missions.slot1.data.missionDataPrefs.currentValue);
        Assert.Equal(MissionType.DRIVEN_DISTANCE, Missions.slot1.mission.missionData.mission);
        Assert.Equal(MissionState.COMPLETED, Missions.slot2.data.missionDataPrefs.state);
        Assert.True(Missions.MissionReadyToClaim());
        Assert.Equal(MissionState.WAITING, Missions.slot3.data.missionDataPrefs.state);
        Assert.Equal(MissionType.JUMP_TRUCK, Missions.slot3.mission.missionData.mission);
    }

    // ---- the rules beneath ----

    /// <summary>
    /// The same stunts and hits, as the car's detector reports them, reach only the missions of their
    /// kind: a jump of 0.8 s counts once, adds 0.8 s, and falls short of a 2 s jump at once.
    /// </summary>
    [Theory]
    [InlineData(1, 20f)]
    [InlineData(2, 10f)]
    [InlineData(3, 0.02f)]
    [InlineData(4, 0.02f)]
    [InlineData(5, 1f)]
    [InlineData(6, 0.8f)]
    [InlineData(7, 0f)]
    [InlineData(8, 1f)]
    [InlineData(9, 1f)]
    public void EachStuntAdvancesOnlyTheMissionsOfItsKind(int missionId, float expected)
    {
        // Ids 1 to 4 are pinned in slot 1 with 5 and 10 beside them; ids 5 to 9 are pinned in slot
        // 2 with 1 and 10. Slot 3 holds mission 10 in every case and must stay at zero. For
        // example, mission 1 expects 20, the value of the single Drive record.
        StartGame(missionId <= 4 ? missionId : 1, missionId <= 4 ? 5 : missionId, 10);
        StuntReaderFreeMode reader = DriveAndRecord();
        MissionSlot slot = missionId <= 4 ? Missions.slot1 : Missions.slot2;

        reader.RecordStun(StunType.Drift, 10f);
        reader.RecordStun(StunType.Drive, 20f);
        reader.RecordStun(StunType.Speeding, 150f);
        reader.RecordStun(StunType.Speeding, 50f);
        reader.RecordStun(StunType.Burnout, 1f);
        reader.RegisterStun(StunType.Air, 0.8f);
        reader.RegisterStun(StunType.Scratch, 1f);
        reader.OnBreakableObjectHit(Prop(MissionBreakableType.FENCE));
        reader.OnBreakableObjectHit(Prop(MissionBreakableType.NEWS));

        Assert.Equal(missionId, slot.mission.missionData.id);
        Assert.Equal(expected, slot.data.missionDataPrefs.currentValue, 3);
        Assert.Equal(0f, Missions.slot3.data.missionDataPrefs.currentValue);
    }

    /// <summary>
    /// A bare GameObject with a BreakablePropValue of the given type is enough for
    /// OnBreakableObjectHit to tell which mission kind the hit feeds.
    /// </summary>
    static BreakablePropValue Prop(MissionBreakableType type)
    {
        BreakablePropValue prop = new GameObject("Prop").AddComponent<BreakablePropValue>();
        prop.breakablePropType = type;
        return prop;
    }

    [Fact]
    public void StuntsAreDroppedOfflineAndDuringAChallenge()
    {
        StartGame(1, 5, 10);
        StuntReaderFreeMode reader = DriveAndRecord();

        // The record made while offline must be dropped. Reachability is restored before the
        // challenge starts, so only the challenge accounts for the second drop.
        Application.internetReachability = NetworkReachability.NotReachable;
        reader.RecordStun(StunType.Drive, 20f);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        reader.StartChallenge();
        reader.RecordStun(StunType.Drive, 20f);
        // One frame lets the reader react to the running challenge; the assert shows it has
        // disabled itself.
        Engine.Frame();
        Assert.False(reader.enabled);
        reader.StopChallenge();
        reader.RecordStun(StunType.Drive, 5f);

        // Only the last 5 counts: the 20 recorded offline and the 20 recorded during the challenge
        // are both lost.
        Assert.Equal(5f, Missions.slot1.data.missionDataPrefs.currentValue);
    }

    [Fact]
    public void AJumpZoneOfTheCityCountsOnLeavingItWhileItsMissionRuns()
    {
        // Mission 12 sits in slot 3, and the JumpTUBE_PLATFORM trigger feeds it.
        StartGame(1, 5, 12);
        GoToDrive();
        GameObject child = GameObject.Find("JumpTUBE_PLATFORM/Trigger");

        // A null collider is sent for both calls. Entering adds nothing; the count comes on exit,
        // after which the trigger deactivates itself.
        child.SendMessage("OnTriggerEnter", (Collider)null);
        Assert.Equal(0f, Missions.slot3.data.missionDataPrefs.currentValue);
        child.SendMessage("OnTriggerExit", (Collider)null);

        Assert.Equal(1f, Missions.slot3.data.missionDataPrefs.currentValue);
        Assert.False(child.activeSelf);
    }

    [Fact]
    public void AJumpZoneStaysOnWhileAnotherMissionOfItRunsAfterOneIsSkipped()
    {
        // This test is set up by hand because, besides keeping only missions 1 and 12, it rewrites
        // mission 12's slotAssign to (0, 1, 1) before the slots are filled. That lets mission 12
        // take both slot 2 and slot 3.
        GameScenes.Start();
        Singleton<EconomyManager>.instance.missionDAO.missions.RemoveAll(m => m.id != 1 && m.id != 12);
        Singleton<EconomyManager>.instance.missionDAO.GetMissionById(12).slotAssign = new Vector3(0f, 1f, 1f);
        Assert.True(Engine.RunUntil(MainMenuShown, 20f));
        GoToDrive();
        GameObject child = GameObject.Find("JumpTUBE_PLATFORM/Trigger");

        Tap("wdMissionsGame");
        TapPanel("wdMissionSlot2/wdSkipButton");
        Engine.Run(0.5f);
        Assert.Equal(MissionState.WAITING, Missions.slot2.data.missionDataPrefs.state);
        // After slot 2's copy is skipped, the zone stays active because slot 3 still runs mission
        // 12, and an exit still counts there.
        Assert.True(child.activeSelf);
        child.SendMessage("OnTriggerExit", (Collider)null);
        Assert.Equal(1f, Missions.slot3.data.missionDataPrefs.currentValue);
    }

    [Fact]
    public void ACompletedMissionKeepsItsTargetAndStopsItsTimeUntilClaimed()
    {
        StartGame(1, 5, 10);
        MissionSlot completed = null;
        MissionSlot.OnMissionSlotComplete += s => completed = s;
        // Recording 5000 against a target of 3000 completes slot 1, raises OnMissionSlotComplete
        // with it, and stores the value capped at 3000.
        DriveAndRecord().RecordStun(StunType.Drive, 5000f);

        Assert.Same(Missions.slot1, completed);
        Assert.Equal(MissionState.COMPLETED, Missions.slot1.data.missionDataPrefs.state);
        Assert.Equal(3000f, Missions.slot1.data.missionDataPrefs.currentValue);
        Assert.True(Missions.MissionReadyToClaim());

        float timeLeft = Missions.slot1.data.timeLeft;
        // Ten hours away change neither the time left nor the state, so a completed slot's timer
        // is held until it is claimed.
        CloseFor(TimeSpan.FromHours(10));
        Assert.Equal(timeLeft, Missions.slot1.data.timeLeft);
        Assert.Equal(MissionState.COMPLETED, Missions.slot1.data.missionDataPrefs.state);
    }

    [Fact]
    public void ClosingThePanelDuringTheClaimStillPaysOnce()
    {
        StartGame(1, 5, 10);
        int gold = Gold;
        Complete(Missions.slot1);
        OpenMissions();
        Engine.Run(0.5f);

        TapPanel("wdMissionSlot1/wdClaimButtons/btClaim");
        // The second tap on the top bar's missions button closes the panel straight after the
        // claim tap; the payout must still arrive exactly once during the following run.
        Tap("wdMissions");
        Engine.Run(0.5f);

        Assert.Equal(gold + 50, Gold);
        Assert.Equal(MissionState.WAITING, Missions.slot1.data.missionDataPrefs.state);
    }

    [Fact]
    public void TheFirstTimeMarksShowCompletedSlotsUntilTheMissionsAreSeen()
    {
        StartGame(1, 5, 10);
        GUIWdMissionsControllerFirstTime firstTime = OpenMissions().GetComponent<GUIWdMissionsControllerFirstTime>();

        Complete(Missions.slot2);
        // Only the mark of completed slot 2 is shown.
        Assert.Equal(new[] { false, true, false }, firstTime.missionSlots.Select(m => m.activeSelf));

        // The saved first-time flag must be read back after the restart.
        Missions.SaveFirstTimeComplete();
        Restart();
        Assert.True(Missions.isMissionCompletedFirstTime);
    }
}
