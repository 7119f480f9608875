/*
 * Routes a challenge's screens and lifecycle calls to the manager and GUI that match
 * challangeType: sprint, radar, search or gymkhana. A challenge manager creates this object and
 * calls InitializeGui to show the welcome panel, then its SetChallenge method, which stores the
 * manager and fixes the type. The start panel calls StartCountDown, and a CountDownTimer then
 * feeds UpdateChronometer each frame. Exit and retry forward to the matching manager and then
 * destroy this object. Each switch ignores a type with no case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GUI_ChallengeController : Gui_Challenge
{
    [Header("Elementos comunes")]
    public UIPanel pnStartChallenge;
    public UIPanel pnCountDown;
    public UIPanel pnChallengePause;
    public UIPanel pnChallengeWin;
    [HideInInspector]
    public Gui_ChallengeCountDown gui_ChallengeCountDown;
    [HideInInspector]
    public GUIPnChallengeFinish guiPnChallengeFinish_win;
    [HideInInspector]
    public GUIPnChallengeFinish guiPnChallengeFinish_lose;
    public UIPanel pnChallengeLose;

    [Header("Externas")]
    public GUI_ChallengeSprint guiChallengeSprint;
    public GUI_ChallengeRadar guiChallengeRadar;
    public GUI_ChallengeSearch guiChallengeSearch;
    public GUI_ChallengeGymkana guiChallengeGymkana;
    public ChallengeType challangeType;
    public ChallengeInfo challengeInfo;
    public GUIControllerGame guiControllerGame;
    GUIPnChallengePausePanel gUIPnChallengePausePanel;

    private static GUI_ChallengeController _instance;
    [HideInInspector]
    public SprintChallenge managerSprint;
    [HideInInspector]
    public RadarChallenge managerRadar;
    [HideInInspector]
    public SearchChallenge managerSearch;
    [HideInInspector]
    public GymkhanaChallenge managerGymkana;

    /// <summary>
    /// Looked up lazily on first use and cached. While no instance exists in the scene, the search
    /// repeats on every access and returns null.
    /// </summary>
    public static GUI_ChallengeController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUI_ChallengeController>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Caches components from the panels. Start depends on gUIPnChallengePausePanel being set here,
    /// since Unity runs Awake first.
    /// </summary>
    private void Awake()
    {
        Debug.Log("GUI_ChallengeController.Awake::::::::::::::" + gameObject.name + "     ");
        gui_ChallengeCountDown = pnCountDown.GetComponent<Gui_ChallengeCountDown>();
        guiPnChallengeFinish_win = pnChallengeWin.GetComponent<GUIPnChallengeFinish>();
        guiPnChallengeFinish_lose = pnChallengeLose.GetComponent<GUIPnChallengeFinish>();
        guiControllerGame = FindObjectOfType<GUIControllerGame>();
        gUIPnChallengePausePanel = pnChallengePause.GetComponent<GUIPnChallengePausePanel>();
    }

    /// <summary>
    /// Registers ShowPauseMenu as the game's pause action and as a back-button action, with the
    /// pause panel's continue button as the way back.
    /// </summary>
    private void Start()
    {
        guiControllerGame.SetPauseFunction(ShowPauseMenu);
        guiControllerGame.SetBackPauseFunction(gUIPnChallengePausePanel.OnContinueButton);
        BackButton.instance.AddAction(ShowPauseMenu);
    }

    private void OnEnable()
    {

    }

    /// <summary>
    /// Removes the pause action added in Start and the continue action added by ShowPauseMenu,
    /// skipping both when no BackButton instance exists.
    /// </summary>
    private void OnDisable()
    {
        if (BackButton.instance)
            BackButton.instance.RemoveAction(ShowPauseMenu);

        if (BackButton.instance)
            BackButton.instance.RemoveAction(gUIPnChallengePausePanel.OnContinueButton);
    }

    /// <summary>
    /// Each SetChallenge method gives its manager to this object and to the matching GUI, and keeps
    /// that GUI's panel hidden. SprintChallenge calls this after InitializeGui, so the type set
    /// here overrides the one read from the info.
    /// </summary>
    public void SetChallengeSprint(SprintChallenge sc)
    {
        managerSprint = sc;
        guiChallengeSprint.managerSprint = sc;
        guiChallengeSprint.pnSprint.gameObject.SetActive(false);
        challangeType = ChallengeType.Sprint;
    }

    public void SetChallengeRadar(RadarChallenge rc)
    {
        managerRadar = rc;
        guiChallengeRadar.managerRadar = rc;
        guiChallengeRadar.pnRadar.gameObject.SetActive(false);
        challangeType = ChallengeType.Radar;
    }

    public void SetChallengeSearch(SearchChallenge sc)
    {
        managerSearch = sc;
        guiChallengeSearch.managerSearch = sc;
        guiChallengeSearch.pnSearch.gameObject.SetActive(false);
        challangeType = ChallengeType.Search;
    }

    public void SetChallengeGymkana (GymkhanaChallenge gc)
    {
        managerGymkana = gc;
        guiChallengeGymkana.managerGymkhana = gc;
        guiChallengeGymkana.pnGymkana.gameObject.SetActive(false);
        challangeType = ChallengeType.Gymkhana;
    }

    /// <summary>
    /// Disables the BackButton component while the welcome screen is up. The challenge type read
    /// here is replaced by the later SetChallenge call.
    /// </summary>
    public void InitializeGui(ChallengeInfo challengeInfo)
    {
        BackButton.instance.enabled = false;
        this.challengeInfo = challengeInfo;
        challangeType = challengeInfo.challengeType;

        pnStartChallenge.GetComponent<GUIPnStartChallenge>().challengeInfo = challengeInfo;
        ShowWelcomeScreen();
    }

    /// <summary>
    /// Hides the HUD and the win/lose panels, resets vehicle input and shows the start panel. The
    /// gymkhana GUI is turned off whatever the challenge type.
    /// </summary>
    public void ShowWelcomeScreen()
    {
        ShowHud(false);
        Scene2GameLogic.instance.vehicleAxesInput.Reset(false);
        pnStartChallenge.gameObject.SetActive(true);
        pnChallengeWin.gameObject.SetActive(false);
        pnChallengeLose.gameObject.SetActive(false);
        guiChallengeGymkana.gameObject.SetActive(false);
    }

    public void ShowHud(bool active)
    {
        guiControllerGame.guiWdHUD.gameObject.SetActive(active);
    }

    //CANVAS START CHALLENGE
    public override void StartCountDown()
    {
        // Called from the start panel. It clears the manager's entering flag, swaps the start
        // panel for the countdown panel, switches the game GUI to challenge mode, and then lets
        // the manager react through CountDownToStartChallengeInProgress.
        ManagerChallenge.instance.enterAChallenge = false;

        pnStartChallenge.gameObject.SetActive(false);
        pnCountDown.gameObject.SetActive(true);
        pnCountDown.GetComponent<Gui_ChallengeCountDown>().SetChallengeType(challangeType);

        guiControllerGame.UpdateGUIChallenge(true);
        gui_ChallengeCountDown.StartCountDown();
        CountDownToStartChallengeInProgress();
    }

    //CANVAS START CHALLENGE
    public void CountDownToStartChallengeInProgress()
    {
        // Only the manager for challangeType is called; the managers of other types may be unset.
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                managerSprint.CountDownInProgress();
                break;
            case ChallengeType.Gymkhana:
                managerGymkana.CountDownInProgress();
                break;
            case ChallengeType.Radar:
                managerRadar.CountDownInProgress();
                break;
            case ChallengeType.Search:
                managerSearch.CountDownInProgress();
                break;
        }
    }

    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
        // Runs as a coroutine so the exit can wait before tearing down. This component must be
        // active for StartCoroutine to work.
        StartCoroutine(ExitCoroutine(mustSendQuitAnalitics));
    }

    IEnumerator ExitCoroutine(bool mustSendQuitAnalitics)
    {
        // A realtime wait ignores Time.timeScale, so this 0.1 s delay still ends when the game
        // clock is stopped or scaled.
        yield return new WaitForSecondsRealtime(0.1f);
        ShowHud(true);
        guiControllerGame.UpdateGUIChallenge(false);

        switch (challangeType)
        {
            case ChallengeType.Sprint:
                managerSprint.ExitChallenge(mustSendQuitAnalitics);
                break;
            case ChallengeType.Gymkhana:
                // Gymkhana and search panels get TimeUP before their manager exits. The same
                // pattern recurs in retry and garage.
                guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
                managerGymkana.ExitChallenge(mustSendQuitAnalitics);
                break;
            case ChallengeType.Radar:
                managerRadar.ExitChallenge(mustSendQuitAnalitics);
                break;
            case ChallengeType.Search:
                guiChallengeSearch.gUIPnSearch.TimeUP();
                managerSearch.ExitChallenge(mustSendQuitAnalitics);
                break;
        }
        // The loading canvas is shown and this GUI destroyed only after the manager has run its
        // exit.
        Scene2GameLogic.instance.pnLoadingCanvas.SetActive(true);
        Destroy(gameObject);
    }

    //CANVAS END CHALLENGE  (WIN/LOSE)
    public override void RetryChallenge(bool isFinished)
    {
        // isFinished is forwarded unchanged. SprintChallenge uses it to skip retry analytics for a
        // finished run.
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                managerSprint.RetryChallenge(isFinished);
                break;
            case ChallengeType.Gymkhana:
                guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
                managerGymkana.RetryChallenge(isFinished);
                break;
            case ChallengeType.Radar:
                managerRadar.RetryChallenge(isFinished);
                break;
            case ChallengeType.Search:
                guiChallengeSearch.gUIPnSearch.TimeUP();
                managerSearch.RetryChallenge(isFinished);
                break;
        }
        // After the manager's retry, the pause is ended and vehicle input reset, then this GUI
        // instance is destroyed.
        Scene2GameLogic.instance.EndPause();
        Scene2GameLogic.instance.vehicleAxesInput.Reset(false);

        Destroy(gameObject);
    }

    public void ShowPauseMenu()
    {
        // Registers the continue button with BackButton so a back press resumes, then pauses the
        // game, shows the pause panel and hides the HUD.
        BackButton.instance.AddAction(gUIPnChallengePausePanel.OnContinueButton);
        Scene2GameLogic.instance.Pause();
        pnChallengePause.gameObject.SetActive(true);
        ShowHud(false);
    }

    /// <summary>
    /// Receives the remaining seconds from CountDownTimer on every running frame and passes them to
    /// the active type's GUI.
    /// </summary>
    public void UpdateChronometer(float timeLeft)
    {
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                guiChallengeSprint.UpdateChronometer(timeLeft);
                break;
            case ChallengeType.Gymkhana:
                guiChallengeGymkana.UpdateChronometer(timeLeft);
                break;
            case ChallengeType.Radar:
                guiChallengeRadar.UpdateChronometer(timeLeft);
                break;
            case ChallengeType.Search:
                guiChallengeSearch.UpdateChronometer(timeLeft);
                break;
        }
    }

    public void UpdateChronometerTotalTime(float timePassed)
    {
        // Only sprint shows the elapsed total time; for other types this call does nothing.
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                guiChallengeSprint.UpdateChronometerTotalTime(timePassed);
                break;
        }
    }

    /// <summary>
    /// Unlike exit and retry, this does not destroy the GUI. After the manager exits, it asks
    /// ManagerScenes for the garage with the selected car, then clears the challenge flags and
    /// info.
    /// </summary>
    public void GoToGarage()
    {
        switch (challangeType)
        {
            case ChallengeType.Sprint:
                managerSprint.ExitChallengeToGarage();
                break;
            case ChallengeType.Gymkhana:
                guiChallengeGymkana.gUIPnGhymkhana.TimeUP();
                managerGymkana.ExitChallengeToGarage();
                break;
            case ChallengeType.Radar:
                managerRadar.ExitChallengeToGarage();
                break;
            case ChallengeType.Search:
                guiChallengeSearch.gUIPnSearch.TimeUP();
                managerSearch.ExitChallengeToGarage();
                break;
        }
        ManagerScenes.instance.GoToGarage(ManagerCarLoader.instance.selectedCarInfo);
        ManagerChallenge.instance.enterAChallenge = false;
        ManagerScenes.instance.goToChallenge = false;
        ManagerScenes.instance.challengeInfo = null;
    }

    public void GoToLeaderboard()
    {
        ManagerChallenge.instance.GoToLeaderboard(challengeInfo.challengeID);
    }
}
