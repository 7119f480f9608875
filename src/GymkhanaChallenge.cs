/*
 * Runs one gymkhana run from setup to result. InitializeChallenge builds the run's GUI, wires the
 * stunt reader and chronometer to it and locks the car; the GUI later calls StartChallenge, which
 * clears the points, starts the reader and the countdown, and frees the car. When any
 * CountDownTimer ends, the score is judged against the challenge's minimum, kept if it is the
 * best, and shown. Every exit path stops the stunt reader, returns to free mode and, on a quit,
 * sends the analytics end event before the base class runs.
 */
using UnityEngine;

/// <summary>
/// Stunt challenge: drifts, jumps and stunts score points with a multiplier until the time runs
/// out; the run is won when the points reach the minimum.
/// </summary>
public class GymkhanaChallenge : Challenge
{
    public StuntReaderGymkhana stuntReader;
    public GameObject gymkhanaChallengeGUI;
    public GUI_ChallengeController guiChallengeController;
    /// <summary>
    /// Set only by InitializeChallenge; the cast there throws if it is handed any other
    /// ChallengeInfo type.
    /// </summary>
    public GymkhanaChallengeInfo challengeInfo;

    void Start()
    {
        // chronometer is the inherited timer; when it is not assigned, the first CountDownTimer
        // among this object's children is used.
        if (chronometer == null)
            chronometer = GetComponentInChildren<CountDownTimer>();
        Scene2GameLogic.instance.ChallengeModeEnter();
    }

    void OnEnable()
    {
        // The handler ignores which timer ended, so any CountDownTimer that raises this event ends
        // the run; it is unsubscribed in OnDisable.
        CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
        OnEnableChallengue(this);
    }

    void OnDisable()
    {
        CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
    }

    public override void InitializeChallenge(ChallengeInfo ch_info)
    {
        challengeInfo = (GymkhanaChallengeInfo)ch_info;

        GameObject gui = Instantiate(gymkhanaChallengeGUI);
        // Setting transform.parent keeps the world transform, so the local scale and position are
        // reset to put the GUI at the root's origin at unit scale.
        gui.transform.parent = UIRoot.list[0].transform;
        gui.transform.localScale = Vector3.one;
        gui.transform.localPosition = Vector3.zero;

        guiChallengeController = gui.GetComponent<GUI_ChallengeController>();
        guiChallengeController.InitializeGui(challengeInfo);
        guiChallengeController.SetChallengeGymkana(this);

        // Repeated because InitializeChallenge may run before Start has looked the chronometer up,
        // and chronometer.Initialize below needs it.
        if (chronometer == null)
            chronometer = GetComponentInChildren<CountDownTimer>();

        stuntReader.Initialize(challengeInfo.configurationInfo, guiChallengeController, this);

        base.InitializeChallenge(challengeInfo);
        chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);

        // The car stays locked until StartChallenge calls PrepareCarForChallenge.
        RepositionAndLockCar();
    }

    /// <summary>
    /// Called by the GUI when the countdown ends.
    /// </summary>
    public void StartChallenge()
    {
        // Cleared first so points from an earlier run or a retry are not carried into this one.
        stuntReader.ResetAllPoints();
        stuntReader.StartChallenge();
        chronometer.StartCountDown(challengeInfo.configurationInfo.timeLimit);
        PrepareCarForChallenge();
        // Each of the three thimblerig prizes is sent as currency group, id and amount.
        Singleton<ManagerAnalitycs>.instance.ChallengeStart(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey), ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount);
    }

    /// <summary>
    /// Time is up: the open combo is banked and the total judged against the minimum.
    /// </summary>
    void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        ScoreGymkhanaChallengeInfo score = stuntReader.GetPoints();
        stuntReader.StopChallenge();
        // Must come before UpdateScore, which compares the completed flag that CheckComplete sets
        // on the score.
        bool completed = challengeInfo.CheckComplete(score);
        // Read before UpdateScore, so scoreInfo is still the old best: true only when this run
        // completes and one had already completed, e.g. false on a first ever completion.
        Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = completed && challengeInfo.scoreInfo.completed;
        challengeInfo.UpdateScore(score);
        guiChallengeController.guiChallengeGymkana.ShowResultPanel(score, completed);
        OnCompleteChallenge(completed);
    }

    public override void RetryChallenge(bool isFinished)
    {
        // The RETRY end event is sent only for an unfinished run.
        if (!isFinished)
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.RETRY, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        base.RetryChallenge(isFinished);
    }

    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
        stuntReader.StopChallenge();
        RepositionCarOnExitPoint();
        Scene2GameLogic.instance.FreeModeEnter();
        if (mustSendQuitAnalitics)
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        base.ExitChallenge(mustSendQuitAnalitics);
    }

    public override void ExitChallengeToGarage()
    {
        // Unlike ExitChallenge, the car is not moved and the QUIT event is always sent.
        stuntReader.StopChallenge();
        Scene2GameLogic.instance.FreeModeEnter();
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.totalPoints, challengeInfo.configurationInfo.minimunPoints);
        base.ExitChallengeToGarage();
    }

    /// <summary>
    /// Handbrake on and touch input off keep the car still until the run starts.
    /// </summary>
    public override void RepositionAndLockCar()
    {
        // The handbrake input is written directly at full, while PrepareCarForChallenge releases
        // it through SetEbrake(0f).
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1;
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = false;
        base.RepositionAndLockCar();
    }

    public override void PrepareCarForChallenge()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0f);
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = true;
        base.PrepareCarForChallenge();
    }
}
