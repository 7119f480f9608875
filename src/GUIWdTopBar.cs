/*
 * Runs the top bar: the settings, gacha, missions and challenges buttons each toggle their own
 * panel, and opening one first closes everything through HideAll. A per-panel flag records what
 * the bar treats as open, and UpdateTopBarButtons shows each flag through an Inactive widget.
 * While a panel is open, BackAll is registered with BackButton so a back press closes it, and
 * OnTopBarElementOpen reports each open and close. Notification badges follow the gacha, mission
 * and ticket events subscribed in OnEnable.
 */
using UnityEngine;

public class GUIWdTopBar: MonoBehaviour
{

    /// <summary>
    /// Lazy lookup: the first access searches the scene and caches the result, which is assigned
    /// nowhere else; once the bar is destroyed, Unity's null comparison makes the next access
    /// search again, and it returns null when no bar exists.
    /// </summary>
    public static GUIWdTopBar instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIWdTopBar>();
            }

            return _instance;
        }
    }

    public delegate void TopBarElementOpenCalBack(bool isOpen);

    public delegate void PnSettingCloseCalBack();

    /// <summary>
    /// Static and possibly without subscribers, so every raise is guarded by a null check; the Show
    /// methods raise it with true on open, and they and BackAll raise it with false on close.
    /// </summary>
    public static TopBarElementOpenCalBack OnTopBarElementOpen;

    public static PnSettingCloseCalBack OnPnSettingClose;
    private static GUIWdTopBar _instance;
    /// <summary>
    /// Found in Start from the first UIRoot; each stays null in a scene without the matching
    /// controller, so every use checks it first.
    /// </summary>
    private GUIPnPause pnPause2Game;
    private UIPanel pnPopupExitApp;
    public UIWidget wdSettings;

    public UIWidget wdTempFade;

    private GUITopBarButtonColors guiTopBarButtonColors_Settings;

    [Header("Panel de testing")]
    public UIPanel pnTesting;
    public UIPanel pnTestingChallenges;
    public UIPanel pnTestingMission;

    [Header("GUI References")]
    public UIWidget wdBackButton;
    public GUIPnMapController guiPnMapController;
    public UIPanel pnSettings;
    public UIPanel pnMissions;
    public GUIPnChallengeMain pnChallengeMain;

    [Header("Pop Ups")]
    public UIPanel firstTimeDialyMissionPopUp;

    private GUIControllerGame guiControllerGame;
    private GUIControllerMainMenu guiControllerMainMenu;

    [Header("Referencia al padre")] public GameObject parent;

    [Header("Notificaciones")] public UIWidget wdGachaNotification;
    public UIWidget wdMissionsNotification;
    public UIWidget wdChallengeNotification;

    [Header("Botones topbar")] public UIWidget wdMissionsInactive;

    public UIWidget wdChallengesInactive;

    public UIWidget wdCreditInactive;
    public UIWidget wdGachaInactive;
    public UIWidget wdSettingsInactive;

    public DailyRewardsButton dailyRewardsButton;

    [HideInInspector] public bool rewardReadyToClaim;

    /// <summary>
    /// True while the bar treats the settings panel as open; each Show method flips its own flag at
    /// its end and clears the others when opening.
    /// </summary>
    private bool flagSettings;

    private bool flagGacha;

    private bool flagMissions;

    private bool flagChallenges;

    /// <summary>
    /// Cleared by ResetFlags and by the opening paths; OpenCreditStore never sets it.
    /// </summary>
    [HideInInspector] public bool flagCreditStore;
    private bool testingFlag;
    private bool testingChallenges;

    private bool testingMission;

    private void OnEnable()
    {
        ManagerGacha.OnGachaAvaliable += EnableGachaNotification;
        GachaController.OnFreeGachaClaimed += DisableGachaNotification;
        MissionSlot.OnMissionSlotComplete += OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut += OnMissionSlotTimeOut;
        ManagerTickets.OnTicketsAvaliable += CheckTickets;

        // Badges start from current state; the challenge badge uses the same test as CheckTickets,
        // a ticket balance of at least 5.
        NGUITools.SetActive(wdMissionsNotification.gameObject,
            Singleton<MissionsManager>.instance.MissionReadyToClaim());

        NGUITools.SetActive(wdChallengeNotification.gameObject,
            Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= 5);

        UpdateTopBarButtons();
    }

    private void OnDisable()
    {
        ManagerGacha.OnGachaAvaliable -= EnableGachaNotification;
        GachaController.OnFreeGachaClaimed -= DisableGachaNotification;
        MissionSlot.OnMissionSlotComplete -= OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut -= OnMissionSlotTimeOut;
        ManagerTickets.OnTicketsAvaliable -= CheckTickets;
    }

    /// <summary>
    /// Reads the first UIRoot, so a scene must have one; whichever of the two controllers is absent
    /// leaves its panel reference null.
    /// </summary>
    private void Start()
    {
        guiControllerGame = UIRoot.list[0].GetComponent<GUIControllerGame>();
        if (guiControllerGame)
        {
            pnPause2Game = guiControllerGame.guiPnPause;
        }

        guiControllerMainMenu = UIRoot.list[0].GetComponent<GUIControllerMainMenu>();
        if (guiControllerMainMenu)
        {
            pnPopupExitApp = guiControllerMainMenu.pnPopUpCloseApplication;
        }

        guiTopBarButtonColors_Settings = wdSettings.GetComponent<GUITopBarButtonColors>();

        // The gacha badge starts from the chronometer data; later changes arrive through the gacha
        // events.
        NGUITools.SetActive(wdGachaNotification.gameObject,
            Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
    }

    public void UpdateTopBarButtons()
    {
        // Without wdMissionsInactive the method returns before touching any other Inactive widget.
        if (wdMissionsInactive)
        {
            NGUITools.SetActive(wdMissionsInactive.gameObject, flagMissions);
        }
        else
        {
            return;
        }
        
        NGUITools.SetActive(wdChallengesInactive.gameObject, flagChallenges);

        NGUITools.SetActive(wdCreditInactive.gameObject, flagCreditStore);

        NGUITools.SetActive(wdGachaInactive.gameObject, flagGacha);
        NGUITools.SetActive(wdSettingsInactive.gameObject, flagSettings);
    }

    private void CheckTickets()
    {
        // Skips the update when the badge or the billing singleton is missing.
        if (wdChallengeNotification == null || Singleton<ManagerBilling>.instance == null) return;
        
        NGUITools.SetActive(wdChallengeNotification.gameObject,
            Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= 5);
    }

    /// <summary>
    /// Registered with BackButton on each open; clears every flag, closes all panels and reports
    /// the bar closed.
    /// </summary>
    private void BackAll()
    {
        ResetFlags();
        HideAll();

        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(false);
        }
    }

    public void HideAll(bool openingRoulette = false)
    {
        if (GUIFreePhotoController.instance && GUIFreePhotoController.instance.inPhotoMode)
        {
            GUIFreePhotoController.instance.EndPhotoMode();
        }

        // The daily reward is closed, and its back action dropped, only in the main menu scene.
        if (GUIControllerMainMenu.instance)
        {
            Singleton<ManagerDailyReward>.instance.CloseDailyReward();
            Singleton<BackButton>.instance.RemoveAction(Singleton<ManagerDailyReward>.instance.CloseDailyReward);
        }


        // The fade widget is shown and hidden again within this one call.
        NGUITools.SetActive(wdTempFade.gameObject, true);
        // Panels are deactivated directly, gacha and roulette through their managers, and the
        // credit store popup only once it has been instantiated.
        pnSettings.gameObject.SetActive(false);
        pnChallengeMain.gameObject.SetActive(false);
        pnMissions.gameObject.SetActive(false);
        Singleton<ManagerGacha>.instance.CloseGacha();
        // Passing true leaves the roulette open; every other panel still closes.
        if (!openingRoulette)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();
        }

        if (guiPnMapController != null)
        {
            guiPnMapController.HideAll();
        }

        if (Singleton<ManagerCreditStore>.instance.pnInstantiate)
        {
            Singleton<ManagerCreditStore>.instance.pnInstantiate.GetComponent<GUIWdCreditStoreController>().CloseCreditStorePopUp();
        }

        if (pnPause2Game)
        {
            // The pause panel is shown again here; each opening path hides it after calling
            // HideAll.
            NGUITools.SetActive(pnPause2Game.gameObject, true);
        }

        if (pnPopupExitApp)
        {
            NGUITools.SetActive(pnPopupExitApp.gameObject, false);
        }

        NGUITools.SetActive(wdTempFade.gameObject, false);
    }


    public void ResetFlags()
    {
        flagSettings = false;
        flagChallenges = false;
        flagMissions = false;
        flagGacha = false;
        flagCreditStore = false;
        UpdateTopBarButtons();
    }

    /// <summary>
    /// When closed, opening may wait for an ad preview if the remote adplacementTopbarSettings
    /// value is on; flagSettings still flips at the end of this call, whenever the callback runs.
    /// </summary>
    public void ShowSettings()
    {
        if (!flagSettings)
        {
            if (Singleton<RemoteConfiguration>.instance.adplacementTopbarSettings)
            {
                Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_OpenSettingsCallback);
            }
            else
            {
                _OpenSettingsCallback();
            }
        }
        else
        {
            // Closing restores the pause panel, drops BackAll and raises both the closed event and
            // the settings-closed event.
            pnSettings.gameObject.SetActive(false);
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }

            if (OnPnSettingClose != null)
            {
                OnPnSettingClose();
            }
        }

        // Flipping last means the open path's own flag is set only after the other flags were
        // cleared.
        flagSettings = !flagSettings;
        UpdateTopBarButtons();
    }

    /// <summary>
    /// Runs after any ad preview: closes everything, then shows settings and hides the pause panel.
    /// BackAll is registered only if the panel really became active, and the other flags are
    /// cleared so only settings counts as open.
    /// </summary>
    private void _OpenSettingsCallback()
    {
        Singleton<ManagerRoulette>.instance.CloseRoulette();
        HideAll();
        pnSettings.gameObject.SetActive(true);
        if (pnPause2Game)
        {
            NGUITools.SetActive(pnPause2Game.gameObject, false);
        }

        if (pnSettings.gameObject.activeSelf)
        {
            Singleton<BackButton>.instance.AddAction(BackAll);
        }

        flagChallenges = false;
        flagMissions = false;
        flagGacha = false;
        flagCreditStore = false;

        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(true);
        }
    }

    public void ShowGacha()
    {
        Debug.Log("GUIWdTopBar.ShowGacha::::::::::::" + flagGacha + "      " + wdGachaInactive.gameObject.name);
        if (!flagGacha)
        {
            // Gacha uses the same remote adplacementTopbarSettings switch as settings.
            if (Singleton<RemoteConfiguration>.instance.adplacementTopbarSettings)
            {
                Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_ShowGachaCallback);
            }
            else
            {
                _ShowGachaCallback();
            }
        }
        else
        {
            Singleton<ManagerGacha>.instance.CloseGacha();

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagGacha = !flagGacha;

        UpdateTopBarButtons();
    }

    private void _ShowGachaCallback()
    {
        Singleton<ManagerRoulette>.instance.CloseRoulette();
        HideAll();
        Singleton<ManagerGacha>.instance.LaunchGacha();
        if (pnPause2Game)
        {
            NGUITools.SetActive(pnPause2Game.gameObject, false);
        }

        // BackAll is added only when pnGacha exists and is active after LaunchGacha.
        if (Singleton<ManagerGacha>.instance.pnGacha &&
                                     Singleton<ManagerGacha>.instance.pnGacha.gameObject.activeSelf)
        {
            Singleton<BackButton>.instance.AddAction(BackAll);
        }

        flagChallenges = false;
        flagMissions = false;
        flagSettings = false;
        flagCreditStore = false;
        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(true);
        }
    }

    public void ShowMissions()
    {
        // Missions and challenges open without the ad step.
        if (!flagMissions)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();
            HideAll();
            pnMissions.gameObject.SetActive(true);

            // Logs the name and type of every component on the missions panel's GameObject.
            foreach (Component component in pnMissions.transform.GetComponents<Component>())
            {
                Debug.Log("item:::::::::::"+ component.gameObject.name + "   " + component.GetType().ToString());
            }

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }

            if (pnMissions.gameObject.activeSelf)
            {
                Singleton<BackButton>.instance.AddAction(BackAll);
            }

            flagSettings = false;
            flagChallenges = false;
            flagGacha = false;
            flagCreditStore = false;
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
        }
        else
        {
            // The missions panel is checked before hiding, unlike the challenges path.
            if (pnMissions)
            {
                pnMissions.gameObject.SetActive(false);
            }

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagMissions = !flagMissions;

        UpdateTopBarButtons();
    }

    /// <summary>
    /// Same open and close sequence as missions, applied to the challenge panel.
    /// </summary>
    public void ShowChallenges()
    {
        if (!flagChallenges)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();
            HideAll();
            pnChallengeMain.gameObject.SetActive(true);

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }

            if (pnChallengeMain.gameObject.activeSelf)
            {
                Singleton<BackButton>.instance.AddAction(BackAll);
            }

            flagSettings = false;
            flagMissions = false;
            flagGacha = false;
            flagCreditStore = false;
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
        }
        else
        {
            pnChallengeMain.gameObject.SetActive(false);
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);
            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagChallenges = !flagChallenges;

        UpdateTopBarButtons();
    }


    /// <summary>
    /// Only logs and asks YAdsController to show a video; no panel, flag or back action changes
    /// here.
    /// </summary>
    public void OpenCreditStore()
    {
        Debug.Log("：：：：：：：：：：：：：：打开商店：：：：：：：：：：：：");

        YAdsController.ShowVideo(1, "激励视频 得100000金条", "");
    }

    public void BackButtonClick()
    {
        if (Singleton<BackButton>.instance)
        {
            // Hands the press to BackButton, then clears every flag and refreshes the Inactive
            // widgets, whatever the action did.
            Singleton<BackButton>.instance.ExecuteBackButtonAction();
            ResetFlags();
        }
    }

    public void ShowLeaderBoards()
    {
        Singleton<ManagerSocial>.instance.ShowLeaderboardUI();
    }

    public void ShowHideBackbutton(bool show)
    {
        NGUITools.SetActive(wdBackButton.gameObject, show);

        // Hiding also clears all of BackButton's actions.
        if (!show) Singleton<BackButton>.instance.Clear();
    }

    /// <summary>
    /// Launches the gacha directly, with no HideAll, flag change or back action.
    /// </summary>
    public void GoToGacha()
    {
        Singleton<ManagerGacha>.instance.LaunchGacha();
    }

    private void OnMissionSlotTimeOut(MissionSlot slot)
    {
        // Both mission events recompute the badge from MissionsManager rather than from the slot
        // passed in.
        NGUITools.SetActive(wdMissionsNotification.gameObject,
            Singleton<MissionsManager>.instance.MissionReadyToClaim());
    }

    private void OnMissionSlotComplete(MissionSlot slot)
    {
        NGUITools.SetActive(wdMissionsNotification.gameObject,
            Singleton<MissionsManager>.instance.MissionReadyToClaim());
    }

    public void OpenTestingPanel()
    {
        // Each testing panel toggles on its own flag, which starts false, so the first call shows
        // the panel.
        NGUITools.SetActive(pnTesting.gameObject, !testingFlag);
        testingFlag = !testingFlag;
    }

    public void OpenTestingChallenges()
    {
        NGUITools.SetActive(pnTestingChallenges.gameObject, !testingChallenges);
        testingChallenges = !testingChallenges;
    }

    public void OpenTestingMission()
    {
        NGUITools.SetActive(pnTestingMission.gameObject, !testingMission);
        testingMission = !testingMission;
    }

    private void EnableGachaNotification()
    {
        // Skips when the badge reference is missing or destroyed.
        if (wdGachaNotification)
        {
            NGUITools.SetActive(wdGachaNotification.gameObject, true);
        }
    }

    private void DisableGachaNotification()
    {
        if (wdGachaNotification)
        {
            NGUITools.SetActive(wdGachaNotification.gameObject, false);
        }
    }

    /// <summary>
    /// Lets other code set the missions badge directly, bypassing MissionReadyToClaim.
    /// </summary>
    public void UpdateMissionsNotification(bool ready)
    {
        NGUITools.SetActive(wdMissionsNotification.gameObject, ready);
    }
}
