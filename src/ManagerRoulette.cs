/*
 * Tracks when the roulette may be spun and keeps the prize that was won but not yet claimed. A
 * ChronometerItemsController is rebuilt on every Load and counts the wait. AddTime feeds it,
 * raises OnRouletteAvaliable and updates the local notification. The pending prize is written to
 * player prefs as JSON by SetPrizeWinned and read back by Load. The first time the UI root is
 * enabled in the main menu, a short coroutine opens the roulette panel if it is available;
 * LaunchRoulette and CloseRoulette create, show and destroy the panel instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManagerRoulette : Singleton<ManagerRoulette>, ITimeable
{
    #region DELEGATES
    public delegate void RouletteAvaliableCallBack();
    #endregion

    #region EVENTS
    public static event RouletteAvaliableCallBack OnRouletteAvaliable;
    #endregion

    #region PUBLIC_FIELDS
    /// <summary>
    /// Converted to seconds when Load builds the chronometer and used as the wait before the first
    /// spin; a value of 5 gives 300.
    /// </summary>
    public int minutesFirstTime;
    /// <summary>
    /// Replaced by a new instance on every Load, so a reference taken before an auto-load signal
    /// goes stale; isRouletteAvailable, AddTime and TakeRoulette all read this field.
    /// </summary>
    public ChronometerItemsController chronoController;
    /// <summary>
    /// Pending prize. RouletteController.Init treats null, or an id of 0, as nothing waiting to be
    /// claimed.
    /// </summary>
    public Prize prizeNotClaimed;

    [HeaderAttribute("PANEL RULETA A INSTANCIAR")]
    public GameObject pnRoulette;

    // Instancia local del panel de la ruleta
    private GameObject pnRouletteDummy;
    #endregion "PUBLIC FIELDS"

    #region PULBIC_HIDDEN_FIELDS
    [HideInInspector]
    public bool isPlayerProgressOpened = false;

    [HideInInspector]
    public bool closingPlayerProgress = false;
    #endregion "PUBLIC_HIDDEN_FIELDS"

    #region PRIVATE_FIELDS
    private MainScene mainScene;
    /// <summary>
    /// Set only when ShowRouletteCoroutine finishes, so the automatic opening happens once; if the
    /// UI root first comes up outside the main menu, the flag stays false and the next main-menu
    /// load tries again.
    /// </summary>
    private bool isFirsGameOpened = false;
    #endregion "PRIVATE_FIELDS"

    #region PROPERTIES
    private string KEY_PLAYER_PREFS
    {
        // Passed to the chronometer and used as the prefix of the pending-prize key, so each app
        // bundle keeps its own roulette state.
        get { return Application.bundleIdentifier + "_ManagerRoulette"; }
    }

    public bool isRouletteAvailable
    {
        get
        {
            // Reads the chronometer created in Load, so it needs Load to have run first.
            return this.chronoController.data.isAvailable;
        }
    }
    #endregion "PROPERTIES"

    #region PUBLIC_VARS
    public bool rouletteIsOpen = false;
    #endregion

    #region PUBLIC_METHODS
    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += this.Load;
        ManagerPlayerPrefs.OnStopSave += this.OnStopSave;
        UIRootController.OnUIRootEnable += this.OnFinishedLoading;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= this.Load;
        ManagerPlayerPrefs.OnStopSave -= this.OnStopSave;
        UIRootController.OnUIRootEnable -= this.OnFinishedLoading;
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("ManagerRoulette.Start:::::::::::::::::" + this.gameObject.name + "     " + this.pnRoulette.gameObject.name);
        // State is loaded here directly as well as on every AutoLoad signal.
        this.Load();
        //  Oculto el elemento de View Reward de la ruleta
        this.pnRoulette.transform.Find("wdBotElements/wdClaimElements/wdVideoReward").gameObject.SetActive(false);
    }

    private void Save()
    {
        // Written right away on every SetPrizeWinned, so a prize won during the spin animation
        // survives a restart and Load can return it.
        Singleton<ManagerPlayerPrefs>.instance.SetString(this.KEY_PLAYER_PREFS + "_PRIZE_NOT_CLAIMED", JsonUtility.ToJson(this.prizeNotClaimed));
    }

    void OnStopSave(bool mustStopToSave)
    {
        this.chronoController.StopSave(mustStopToSave);
    }

    private void Load()
    {
        // The time between spins comes from the economy data and the first wait from
        // minutesFirstTime, so a change to either takes effect on the next Load.
        this.chronoController = new ChronometerItemsController(this.KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.rouletteDAO.GetTimeBetweenItems(), this.minutesFirstTime * 60);

        this.chronoController.Load(false);

        string prizeJson = Singleton<ManagerPlayerPrefs>.instance.GetString(this.KEY_PLAYER_PREFS + "_PRIZE_NOT_CLAIMED", string.Empty);
        // An empty string and an empty JSON object both count as no pending prize and leave
        // prizeNotClaimed null.
        if (prizeJson != string.Empty && prizeJson != "{}")
        {
            try
            {
                this.prizeNotClaimed = JsonUtility.FromJson<Prize>(prizeJson);
            }
            catch (System.ArgumentException e) {
                Logger.LogWarning("PrizeNotClaimed Roulette", "Elemento mal parseado en Load: " + e.Message);
                // Text that is not JSON throws ArgumentException and leaves no pending prize.
                prizeNotClaimed = null;
            }
        } else
        {
            this.prizeNotClaimed = null;
        }
    }

    public void SetPrizeWinned(Prize prizeNotClaimed)
    {
        this.prizeNotClaimed = prizeNotClaimed;
        this.Save();
    }

    public void AddTime(double timeAmount)
    {
        // A true result is taken as the moment the roulette becomes available and fires the event.
        // The notification is refreshed on every call and is marked to show only while the
        // roulette is still unavailable.
        if (this.chronoController.AddTime(timeAmount))
        {
            if (ManagerRoulette.OnRouletteAvaliable != null)
                ManagerRoulette.OnRouletteAvaliable();
        }
        //actualizar notificacion
        LocalNotificationsManager.instance.notificacionRoulette.timeLeft = this.chronoController.data.timeLeft;
        LocalNotificationsManager.instance.notificacionRoulette.mustShow = !this.chronoController.data.isAvailable;
    }

    public void TakeRoulette()
    {
        // Called after a plain or doubled claim, before the reward is handed out, to reload the
        // wait before the next spin.
        this.chronoController.Reload();
    }

    private void OnFinishedLoading()
    {
        this.mainScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene();

        //  PATCH: Se debe mostrar la ruleta tan solo con el inicio del juego, por eso esta lógica se ejecutará una sola vez
        if (!isFirsGameOpened)
        {
            // Outside the main menu this cancels a pending ShowRouletteCoroutine and leaves
            // isFirsGameOpened false.
            if (this.mainScene != MainScene.MAIN_MENU)
            {
                this.StopAllCoroutines();

                return;
            }
            this.StartCoroutine(this.ShowRouletteCoroutine());
        }

    }

    IEnumerator ShowRouletteCoroutine()
    {
        yield return new WaitForSeconds(0.25f);

        // The conditions are checked again after the 0.25 s wait, because availability or the
        // current scene may have changed meanwhile.
        if (!this.isFirsGameOpened && this.chronoController.data.isAvailable && this.mainScene == MainScene.MAIN_MENU)
        {
            this.LaunchRoulette();
        }
        this.isFirsGameOpened = true;
    }

    public void LaunchRoulette()
    {
        Debug.Log("ManagerRoulette.LaunchRoulette:::::::::::::::::" + this.gameObject.name + "     " + this.pnRoulette.gameObject.name + "     " + this.pnRouletteDummy);
        // The first launch instantiates the prefab under the current UI root. After CloseRoulette
        // destroys that instance, Unity's overloaded null check is true again, so the next launch
        // makes a new one.
        if (this.pnRouletteDummy == null) {
            this.pnRouletteDummy = NGUITools.AddChild(UIRootController.currentUIRoot, this.pnRoulette);
        } else {
            this.pnRouletteDummy.gameObject.SetActive(true);
        }
        this.rouletteIsOpen = true;
        NGUITools.SetActive(GUIWdTopBar.instance.dailyRewardsButton.wdFade.gameObject, true);
        //  Oculto el elemento de View Reward de la ruleta
        this.pnRoulette.transform.Find("wdBotElements/wdClaimElements/wdVideoReward").gameObject.SetActive(false);
    }

    public void CloseRoulette()
    {
        // The instance is destroyed rather than hidden, so the next LaunchRoulette builds a new
        // panel.
        GameObject.Destroy(this.pnRouletteDummy);
        this.rouletteIsOpen = false;
        NGUITools.SetActive(GUIWdTopBar.instance.dailyRewardsButton.wdFade.gameObject, false);
    }
    #endregion
}
