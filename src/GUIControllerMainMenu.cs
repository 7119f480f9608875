/*
 * Switches the main menu scene between its menu and garage roots; every switch first hides the
 * menu, the garage and the player-settings panel through HideAll. Start picks the first screen: a
 * car-details request left in the scene manager opens the garage on that car, otherwise the main
 * menu opens. Opening the garage can wait for an ad preview when remote configuration asks for
 * one, and each garage route registers GoToMainMenu with the back button. GoToGame copies the
 * selected garage car and the garage spawn pose into the car loader before loading the game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIControllerMainMenu : MonoBehaviour
{
    #region GUIReferences
    public GameObject Menu;
    public GameObject Garage;
    public GameObject PersistentElements;

    public UIPanel pnPlayerSettings;
    public UIPanel pnPopUpCloseApplication;
    #endregion

    private static GUIControllerMainMenu _instance;

    public GarageCarsManager garageCarsManager;

    [HideInInspector]
    public bool pnMissionsOpenIsOpen;

    #region Accessors
    public bool isGarageEnable { get { return Garage.activeSelf; } }
    public bool isMenuEnable { get { return Menu.activeSelf; } }

    /// <summary>
    /// The first read searches the scene and caches the result. If no controller exists the field
    /// stays null, and the search repeats on every read.
    /// </summary>
    public static GUIControllerMainMenu instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GUIControllerMainMenu>();
            }
            return _instance;
        }
    }
    #endregion

    void Awake()
    {
        Debug.Log("GUIControllerMainMenu.Awake::::::::::::::::" + gameObject.name);
        // Forces normal time speed when this object wakes, whatever scale was left set earlier.
        Time.timeScale = 1;
    }

    void Start()
    {
         Debug.Log(":::::::::::::GUIControllerMainMenu.Start::::::::::::::::" + this.gameObject.name + "      " + garageCarsManager.gameObject.name);
        // The localization language comes from the saved player settings before any screen is
        // shown.
        Localization.language = Singleton<ManagerPlayerSettigns>.instance.language.ToString();

        garageCarsManager.Initialize();
        garageCarsManager.SetCarButtonActive(false);

        if (Singleton<ManagerScenes>.instance.goToCarDetails)
        {
            // The request flag is cleared first, so the shortcut fires once per request.
            Singleton<ManagerScenes>.instance.goToCarDetails = false;
            CarInfo carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerScenes>.instance.idCarToShow, false);
            GoToGarageShortcut(carInfo);
            // Returning here skips the wdOffer hiding below; Update hides that widget on every
            // frame anyway.
            return;
        }
        else
        {
            GoToMainMenu();
        }
		
		Debug.Log("11111111111111111111111");
		this.transform.Find("Camera/Menu/pnMainMenu_5/wdOffer").gameObject.SetActive(false);		

		Debug.Log("this.PersistentElements.:::::::::::::::::" + this.PersistentElements.gameObject.name);
    }

    #region GUI GoTos
    /// <summary>
    /// On the main menu, the back button opens the close-application popup.
    /// </summary>
    public void RegisterBackButtonAction()
    {
        if (Singleton<BackButton>.instance != null)
        {
            Singleton<BackButton>.instance.AddAction(BackButtonAction);
        }
    }

    void BackButtonAction()
    {
        pnPopUpCloseApplication.gameObject.SetActive(true);
    }
    #endregion

    #region GUIControllers
    /// <summary>
    /// PersistentElements is left untouched; callers then enable only the screen they want.
    /// </summary>
    void HideAll()
    {
        Menu.SetActive(false);
        Garage.SetActive(false);
        pnPlayerSettings.gameObject.SetActive(false);
    }

    /// <summary>
    /// When the remote flag is set, the garage opens only from the ad preview's close callback;
    /// otherwise it opens at once.
    /// </summary>
    public void GoToGarage()
    {
        if (Singleton<RemoteConfiguration>.instance.adplacementMenuToGarage)
        {
            Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(new DoSomethingOnCloseAds(_GoToGarageCallback));
        }
        else
        {
            _GoToGarageCallback();
        }
    }

    /// <summary>
    /// The callback enables the garage and its car button, refreshes the garage GUI, asks the rate
    /// manager to load its popup, and sends the back button to the main menu.
    /// </summary>
    public void _GoToGarageCallback()
    {
        HideAll();
        Garage.SetActive(true);
        garageCarsManager.SetCarButtonActive(true);
        garageCarsManager.UpdagetGUI();
        Singleton<ManagerRateUs>.instance.LoadRatePopUp();
        Singleton<BackButton>.instance.AddAction(GoToMainMenu);
    }

    public void GoToGarageAfterDailyReward(int carID)
    {
        StartCoroutine(LaunchGarageAfterDailyRewardCoroutine(carID));
    }

    /// <summary>
    /// Shows the rewarded car, waits five scaled seconds, then unlocks the car shown and opens the
    /// garage on it, now the car to drive.
    /// </summary>
    IEnumerator LaunchGarageAfterDailyRewardCoroutine(int carID)
    {
        garageCarsManager.ShowCarWithID(carID);
        HideAll();
        
        yield return new WaitForSeconds(5f);
        // The garage controller is read after the wait, so the car it reports as selected at that
        // moment is the one that gets unlocked.
        GUIControllerGarage.instance.GetSelectedCarInfo().Unlock();
        
        Garage.SetActive(true);
        garageCarsManager.SetCarButtonActive(true);
        garageCarsManager.ShowCarWithID(carID);
        Singleton<BackButton>.instance.AddAction(GoToMainMenu);
    }

    public void GoToCarFromDaily(int carID)
    {
        garageCarsManager.ShowCarWithID(carID);
        HideAll();
        
        // Turning the top bar off and on again, around enabling the garage, runs its disable and
        // enable handlers once more.
        GUIWdTopBar.instance.gameObject.SetActive(false);
        Garage.SetActive(true);
        garageCarsManager.SetCarButtonActive(true);
        garageCarsManager.UpdagetGUI();
        GUIWdTopBar.instance.gameObject.SetActive(true);
        Singleton<BackButton>.instance.AddAction(GoToMainMenu);
    }

    /// <summary>
    /// The car is selected first, and the route then goes through GoToGarage, so the ad gate still
    /// applies.
    /// </summary>
    public void GoToGarageShortcut(CarInfo carInfo)
    {
        garageCarsManager.ShowCarWithID(carInfo.ID);
        GoToGarage();
    }

    public void GoToGame()
    {
        Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.cars[0];
        
        // The selected car comes from the garage controller, so the garage must already hold a
        // selection when this runs.
        Singleton<ManagerCarLoader>.instance.selectedCarInfo = GUIControllerGarage.instance.GetSelectedCarInfo();
        // A new spawn record is filled from the garage POI's spawn point and rotation.
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable();
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.poisGarage.spawnPoint;
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Singleton<ManagerPOIInfo>.instance.poisGarage.rotation;
        // Challenge info and its flag are cleared so that no earlier challenge carries into this
        // load.
        Singleton<ManagerScenes>.instance.challengeInfo = null;
        Singleton<ManagerScenes>.instance.goToChallenge = false;

        Debug.Log("============================="+Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID+"    "+Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level);

        Singleton<ManagerAnalitycs>.instance.StartGame(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level);
	Debug.Log("1111111111111111111111111");
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
    }

    /// <summary>
    /// Each time the menu is shown, this re-initialises the garage car manager, hides its car
    /// button, registers the close-application back action and loads the daily-reward panel.
    /// </summary>
    public void GoToMainMenu()
    {
        HideAll();
        garageCarsManager.Initialize();
        garageCarsManager.SetCarButtonActive(false);
        Menu.SetActive(true);
        RegisterBackButtonAction();
        Singleton<ManagerDailyReward>.instance.LoadPanel();
    }

    public void GoToOffer()
    {
        Singleton<ManagerCreditStore>.instance.LoadCreditStore();
        Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.OFFER_SHOW);
    }

    public void AuxCartas()
    {
        Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
    }

    public void AuxGacha()
    {
        Singleton<ManagerGacha>.instance.LaunchGacha();
    }

    public void GoToDailyRewards()
    {
        Singleton<ManagerDailyReward>.instance.LaunchDailyReward();
    }

    /// <summary>
    /// Walks the hierarchy depth-first and logs, for each UIButton below parent, its full path and
    /// every onClick method name. Components are matched by type-name string, so subclasses of
    /// UIButton do not match.
    /// </summary>
    public void RecursiveAllObjs(Transform parent)
    {
        Debug.Log("parent::::::::::" + parent.gameObject.name);
        if (parent != null)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                Component[] components = child.GetComponents<Component>();
                foreach (Component component in components)
                {

                    if (component.GetType().ToString().Equals("UIButton"))
                    {
                        UIButton button = component as UIButton;
                        string path = component.gameObject.name;
                        Transform parentTest = component.gameObject.transform.parent;

                        // Builds the path by putting each ancestor's name in front, up to the
                        // scene root, e.g. "Camera/Menu/btPlay".
                        while (parentTest != null)
                        {
                            path = parentTest.gameObject.name + "/" + path;
                            parentTest = parentTest.transform.parent;
                        }


                        for (int v = 0; v < button.onClick.Count; v++)
                        {
                            Debug.Log("com:::::::::::::" + path + "   " + component.GetType().ToString() + "     " + button.onClick[v].methodName);

                        }
                    }


                }

                if (child.childCount > 0)
                {
                    RecursiveAllObjs(child);
                }
            }
        }
    }

    void Update()
    {
        // Hides the offer widget by path lookup on every frame, so anything else that shows it is
        // overridden within one frame.
        this.transform.Find("Camera/Menu/pnMainMenu_5/wdOffer").gameObject.SetActive(false);
    }

    #endregion
}
