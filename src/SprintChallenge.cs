/*
 * Runs a sprint: the player must drive through an ordered list of waypoints before a time limit.
 * InitializeChallenge builds and links the GUI, shows only the first waypoint, primes the
 * chronometer and locks the car. StartChallenge, called from the UI, frees the car and starts the
 * countdown. Each pass removes the head of wayPoints and logs a split, until a waypoint flagged
 * final scores the run. If the timer ends first, the remaining checkpoints get -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class SprintChallenge : Challenge
{
    public StuntReaderSprint stuntReader;
    public GameObject sprintChallengeGUI;
    public GUI_ChallengeController guiChallengeController;
    public List<WayPointSprintChallenge> wayPoints;
    public SprintChallengeInfo challengeInfo;
    public ScoreSprintChallengeInfo challengeScore;
    /// <summary>
    /// Waypoints move here from wayPoints as they are passed, so its Count is the 1-based number of
    /// the latest checkpoint.
    /// </summary>
    List<WayPointSprintChallenge> passedWayPoints = new List<WayPointSprintChallenge>();
    /// <summary>
    /// Counts checkpoint entries added. It starts at -1 so that the first pass makes it 0.
    /// </summary>
    int lastWayPointRegisterIndex = -1;
    /// <summary>
    /// Sum of the splits logged so far, subtracted from elapsed time to get the next split.
    /// </summary>
    float totalTimeRegistered;

    private void Start()
    {
        // chronometer is looked up among children when not assigned. InitializeChallenge repeats
        // this in case it runs before Start.
        if (chronometer == null)
            chronometer = GetComponentInChildren<CountDownTimer>();

        Scene2GameLogic.instance.ChallengeModeEnter();
    }

    private void OnEnable()
    {
        // Both events are static, so while enabled this handles passes of any
        // WayPointSprintChallenge and the end of any CountDownTimer.
        WayPointSprintChallenge.OnWayPointPass += OnWayPointPass;
        CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
        OnEnableChallengue(this);
    }

    private void OnDisable()
    {
        WayPointSprintChallenge.OnWayPointPass -= OnWayPointPass;
        CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
    }

    public override void InitializeChallenge(ChallengeInfo ch_info)
    {
        challengeInfo = (SprintChallengeInfo)ch_info;

        GameObject gui = Instantiate(sprintChallengeGUI);
        gui.transform.parent = UIRoot.list[0].transform;
        gui.transform.localScale = Vector3.one;
        gui.transform.localPosition = Vector3.zero;

        guiChallengeController = gui.GetComponent<GUI_ChallengeController>();
        if (guiChallengeController != null)
        {
            // InitializeGui must come first: it sets the GUI type from the info, and
            // SetChallengeSprint then fixes it to Sprint.
            guiChallengeController.InitializeGui(challengeInfo);
            guiChallengeController.SetChallengeSprint(this);
        }

        foreach (WayPointSprintChallenge wayPoint in wayPoints)
        {
            wayPoint.HideWayPoint();
        }

        // Requires at least one waypoint. Only the head is shown, and the sprint GUI's arrow
        // points at it.
        wayPoints[0].ActivateWayPoint();
        guiChallengeController.guiChallengeSprint.SetNextWayPointForArrow(wayPoints[0].transform);

        if (chronometer == null)
            chronometer = GetComponentInChildren<CountDownTimer>();
        base.InitializeChallenge(challengeInfo);
        chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);

        RepositionAndLockCar();
    }

    public override void RetryChallenge(bool isFinished)
    {
        // Retry analytics are sent only for an unfinished run.
        if (!isFinished)
        {
            ManagerAnalitycs.instance.ChallengeEnd(ManagerCarLoader.instance.selectedCarInfo.ID
                    , challengeInfo.challengeType, challengeInfo.challengeID
                    , Analitycs_CHALLENGE_EXIT_STATUS.RETRY
                    , challengeInfo.completed, challengeInfo.scoreInfo.time, challengeInfo.configurationInfo.timeLimit);
        }
        base.RetryChallenge(isFinished);
    }

    public void HideAllWayPoints()
    {
        foreach (WayPointSprintChallenge wayPoint in wayPoints)
        {
            wayPoint.HideWayPoint();
        }
    }
    /// <summary>
    /// Invocado por la UI
    /// </summary>
    public void StartChallenge()
    {
        if (stuntReader != null)
        {
            stuntReader.StartChallenge();
        }
        if (chronometer != null)
            chronometer.StartCountDown(challengeInfo.configurationInfo.timeLimit);

        PrepareCarForChallenge();

        ManagerAnalitycs.instance.ChallengeStart(ManagerCarLoader.instance.selectedCarInfo.ID
                , challengeInfo.challengeType, challengeInfo.challengeID
                , ManagerChallengeChronometer.instance.GetCarRequirement(challengeInfo.playerPrefsKey)
                , ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount
                , ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount
                , ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount
            );
    }

    void OnWayPointPass(WayPointSprintChallenge waypoint)
    {
        // Only the current head of wayPoints counts, so a trigger on any other waypoint is
        // ignored.
        if (wayPoints[0].Equals(waypoint))
        {
            GUIAudioController.instance.PlayAudioClip(GUIAudioClip.positiveClic);

            lastWayPointRegisterIndex++;
            wayPoints.Remove(waypoint);
            passedWayPoints.Add(waypoint);
            waypoint.HideWayPoint();

            CheckpointValue cv = new CheckpointValue();
            cv.checkpointname = "" + waypoint.info.wayPointOrder;
            // The split is elapsed time minus the splits already logged. With a limit of 60 and 45
            // s left, the split is 15. With 38 s left at the next checkpoint, it is 22 - 15 = 7.
            cv.partialtime = (challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime()) - totalTimeRegistered;
            challengeScore.checkpoints.Add(cv);
            totalTimeRegistered += cv.partialtime;

            if (!waypoint.info.finalWaypoint)
            {
                // Relies on another waypoint remaining in the list whenever the one passed is not
                // flagged final.
                wayPoints[0].ActivateWayPoint();
                guiChallengeController.guiChallengeSprint.SetNextWayPointForArrow(wayPoints[0].transform);
                Debug.Log("waypoint");
            }
            else
            {
                // ReduceRewardForChallenge is true when this challenge was already completed
                // before and false on the first completion.
                if (!challengeInfo.scoreInfo.completed)
                {
                    ManagerPlayerProgress.instance.ReduceRewardForChallenge = false;
                }
                else
                {
                    ManagerPlayerProgress.instance.ReduceRewardForChallenge = true;
                }
                Debug.Log("final");
                chronometer.PauseCountDown();
                // Time is elapsed seconds and points are the seconds left: finishing with 12.5 s
                // of a 60 s limit gives time 47.5 and points 12.5. The score is stored in the info
                // before OnCompleteChallenge runs.
                challengeScore.time = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime();
                challengeScore.points = chronometer.GetRemainingTime();
                challengeScore.completed = true;
                challengeInfo.UpdateScore(challengeScore);
                OnCompleteChallenge(challengeScore.completed);
                HideAllWayPoints();
                guiChallengeController.guiChallengeSprint.ShowResultPanel(challengeScore, true);
            }
            // Runs for the final waypoint too, so the last split is listed alongside the result
            // panel.
            guiChallengeController.guiChallengeSprint.InsertEntryTime(passedWayPoints.Count, cv.partialtime);
        }
    }

    void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        // A timeout records the full limit as the time; points are left as they were.
        challengeScore.time = challengeInfo.configurationInfo.timeLimit;
        challengeScore.completed = false;
        FillUpUncompletedCheckpoints();
        HideAllWayPoints();
        guiChallengeController.guiChallengeSprint.ShowResultPanel(challengeScore, false);
        OnCompleteChallenge(challengeScore.completed);
    }

    void FillUpUncompletedCheckpoints()
    {
        // Fill-in names continue from the logged count. With 5 waypoints and 2 passed, the index
        // is 1, and entries "3", "4", "5" follow with -1. Passed entries use wayPointOrder
        // instead, so the names match only when orders run 1, 2, 3.
        int totalWayPoints = wayPoints.Count;
        for (int i = 0; i < totalWayPoints; i++)
        {
            lastWayPointRegisterIndex++;
            CheckpointValue cv = new CheckpointValue();
            cv.checkpointname = "" + (lastWayPointRegisterIndex+1);
            cv.partialtime = -1;
            challengeScore.checkpoints.Add(cv);
        }
    }

    /// <summary>
    /// Invocado por la UI
    /// </summary>
    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
        if (stuntReader != null)
        {
            stuntReader.StopChallenge();
        }
		// The car is moved to the exit point before free mode resumes. Quit analytics go out only
		// when the caller asks for them.
		RepositionCarOnExitPoint ();

        Scene2GameLogic.instance.FreeModeEnter();

        if(mustSendQuitAnalitics)
        {
            ManagerAnalitycs.instance.ChallengeEnd(ManagerCarLoader.instance.selectedCarInfo.ID
                    , challengeInfo.challengeType, challengeInfo.challengeID
                    , Analitycs_CHALLENGE_EXIT_STATUS.QUIT
                    , challengeInfo.completed, challengeInfo.scoreInfo.time, challengeInfo.configurationInfo.timeLimit);
        }

        base.ExitChallenge(mustSendQuitAnalitics);
    }

    public override void ExitChallengeToGarage()
    {
        if (stuntReader != null)
        {
            stuntReader.StopChallenge();
        }
        // Unlike ExitChallenge, the car is not repositioned and quit analytics are always sent.
        Scene2GameLogic.instance.FreeModeEnter();
        ManagerAnalitycs.instance.ChallengeEnd(ManagerCarLoader.instance.selectedCarInfo.ID
                , challengeInfo.challengeType, challengeInfo.challengeID
                , Analitycs_CHALLENGE_EXIT_STATUS.QUIT
                , challengeInfo.completed, challengeInfo.scoreInfo.time, challengeInfo.configurationInfo.timeLimit);
        base.ExitChallengeToGarage();
    }

    public override void RepositionAndLockCar()
    {
        if (ManagerCarLoader.instance.selectedCarStatus.vehicleParentReference != null)
        {
            // The handbrake is set and mobile input disabled before the base repositions the car;
            // PrepareCarForChallenge undoes both.
            ManagerCarLoader.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1;
        }
        ManagerCarLoader.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = false;
        base.RepositionAndLockCar();
    }

    public override void RepositionCarOnExitPoint()
    {
        base.RepositionCarOnExitPoint();
    }

    public override void PrepareCarForChallenge()
    {
        if (ManagerCarLoader.instance.selectedCarStatus.vehicleParentReference != null)
        {
            ManagerCarLoader.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0);
            // Releases the handbrake and clears all rigidbody constraints, then re-enables mobile
            // input before the base preparation.
            ManagerCarLoader.instance.selectedCarStatus.vehicleParentReference.rb.constraints = RigidbodyConstraints.None;
        }
        ManagerCarLoader.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = true;
        base.PrepareCarForChallenge();
    }
}
