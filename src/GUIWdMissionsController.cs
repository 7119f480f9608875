#define UNITY_ASSERTIONS

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controlls the MISSIONS panel.
/// It gets the MissionsManager on Init, and uses every Mission Slot 
/// present on the missionSlots array.
/// </summary>
public class GUIWdMissionsController : MonoBehaviour {

    public GUIWdMissionSlotController[] missionSlots;                       // References to every slot present on the panel MISSIONS
    public GUIWdMissionSlotControllerGame[] missionSlotsGame;                       // References to every slot present on the panel MISSIONS de la escena Game
    public GUIWdTopBar guiWdTopBar;

    private MissionsManager missionManager;                                 // Reference to the MissionManager
    private GUIControllerGame guiControllerGame;                            // Reference to game gui
    [Header("Solo se asigna en escena 1Mainmenu")]
    public UIWidget wdDriveButton;                                          // Referecnce to drive button
    public bool isInGAME = false;

    public const float refreshRate = 0.10f;                                 // The rate at which this class refreshes (in seconds)

    /// <summary>
    /// Shared loop index for CorUpdate, so that loop must not call anything that also uses it.
    /// </summary>
    private int i;                                                          // Iterator used for optimization
    
    void OnEnable() 
    {
        Debug.Log("GUIWdMissionsController.OnEnable");
        if (wdDriveButton != null && ManagerCarLoader.instance != null)
        {
            NGUITools.SetActive(wdDriveButton.gameObject, ManagerCarLoader.instance.selectedCarInfo.IsUnlock());
        }

        // Init runs inside the coroutine, so every enable re-reads MissionsManager and the slot
        // bindings before the first refresh.
        StartCoroutine(StartCrono());

        ManagerTime.instance.CheckInternetPopup();
        if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)       // false if in game or in other
        {
            if (GUIControllerMainMenu.instance != null)
            {
                GUIControllerMainMenu.instance.pnMissionsOpenIsOpen = true;
            }
        }
    }

    void OnDisable()
    {
        // Ends the refresh loop; it restarts on the next OnEnable.
        StopAllCoroutines();

        if(ManagerScenes.instance != null && ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)       // false if in game or in other
        {
            if (GUIControllerMainMenu.instance)
            {
                GUIControllerMainMenu.instance.pnMissionsOpenIsOpen = false;
            }
            // Runs only when the panel closes in the main menu scene.
            ManagerTutorial.instance.CheckUpgradeable();
        }
    }

    public void Init()
    {
        missionManager = MissionsManager.instance;
        if(missionManager != null)
        {
            // Assumes exactly three slots: any non-empty array shorter than three throws, and
            // slots past the third are never bound.
            if(missionSlots!=null && missionSlots.Length > 0)
            {
                missionSlots[0].Init(this.missionManager.slot1);
                missionSlots[1].Init(this.missionManager.slot2);
                missionSlots[2].Init(this.missionManager.slot3);
            }

            if (missionSlotsGame != null && missionSlotsGame.Length > 0)
            {
                missionSlotsGame[0].Init(this.missionManager.slot1);
                missionSlotsGame[1].Init(this.missionManager.slot2);
                missionSlotsGame[2].Init(this.missionManager.slot3);
            }

        }
        else
        {
            Debug.LogError("[GUIWdMissionsController] - Init: Unable to grab the MissionsManager!");
        }

        // Looked up on every Init; a scene without GUIControllerGame, as the main menu, leaves it null.
        guiControllerGame = FindObjectOfType<GUIControllerGame>();
    }

    private IEnumerator StartCrono()
    {
        Init();
        // Polls every refreshRate seconds of unscaled time, so the slots keep updating while the
        // game is paused.
        while (Application.isPlaying)
        {
            CorUpdate();
            yield return CoroutineUtil.WaitForUnscaledSeconds(refreshRate);
        }
    }

    private void CorUpdate()
    {
        // Skips the refresh while Init has not found a MissionsManager.
        if (missionManager)
        {
            if (missionSlots != null && missionSlots.Length > 0)
            {
                for (i = 0; i < missionSlots.Length; i++)
                {
                    missionSlots[i].UpdateData();
                }
            }
            if (missionSlotsGame != null && missionSlotsGame.Length > 0)
            {
                for (i = 0; i < missionSlotsGame.Length; i++)
                {
                    missionSlotsGame[i].UpdateData();
                }
            }
        }
    }

    public void OpenMissionsPanel()
    {
        Debug.Log("GUIWdMissionsController.OpenMissionsPanel::::" + gameObject.name + "     " + isInGAME.ToString());
        // Ad calls run before any branch, so they fire on every open, including the one
        // DriveButton makes in the game scene.
        YAdsController.ShowInsert(2, "任务界面、地图界面 10%弹出");
        YAdsController.ShowFullVideo(3, "任务界面、地图界面、商店界面弹出全屏视频 默认概率50%弹出");

        // In-game path: hides the HUD, shows the top bar with missions, pauses, and registers
        // BackMissionInGame to undo it.
        if (isInGAME)  // esta dentro del juego
        {
            guiControllerGame.guiWdHUD.gameObject.SetActive(false);
            guiControllerGame.persistenElements.gameObject.SetActive(true);
            guiWdTopBar.gameObject.SetActive(true);

            guiControllerGame.guiPnPause.gameObject.SetActive(false);

            guiWdTopBar.ResetFlags();
            guiWdTopBar.ShowMissions();

            BackButton.instance.AddAction(BackMissionInGame);

            Scene2GameLogic.instance.Pause();
            if (MissionsManager.instance != null)
            {
                // Opening the panel in game records the first-time completion flag.
                MissionsManager.instance.SaveFirstTimeComplete();
            }
        }
        else
        {
            if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.GAME)
            {
                // With the map loaded additively, unloading it takes the place of pausing.
                if (ManagerScenes.instance.mapOpen)
                {
                    ManagerScenes.instance.UnloadLastSceneAditive();
                }
                else
                {
                    guiControllerGame.OnPause();
                }
            }

            if (guiWdTopBar != null)
            {
                guiWdTopBar.ShowMissions();
            }
            else
            {
                // Fallback when no top bar is assigned; assumes one exists in the scene.
                FindObjectOfType<GUIWdTopBar>().ShowMissions();
            }
        }
    }

    /// <summary>
    /// Back action for the in-game path: closes the missions panel and resumes through
    /// OnClosePause.
    /// </summary>
    void BackMissionInGame()
    {
        guiWdTopBar.ResetFlags();
        guiWdTopBar.pnMissions.gameObject.SetActive(false);
        guiControllerGame.OnClosePause();
    }

    /// <summary>
    /// OnClick del boton de ver coche.
    /// </summary>
    public void GoToGaraje()
    {
        if (ManagerScenes.instance.GetCurrentMainScene() != MainScene.MAIN_MENU)         // externo a la escena 1Mainmenu
        {
            // The main menu reads these to open the selected car's details once loaded.
            ManagerScenes.instance.idCarToShow = ManagerCarLoader.instance.selectedCarInfo.ID;
            ManagerScenes.instance.goToCarDetails = true;
            ManagerScenes.instance.LoadMainScene(MainScene.MAIN_MENU, true);
        }
        else
        {
            OpenMissionsPanel();    // solo se abre el boton de mission, no modifica el boton de view 
        }
    }

    /// <summary>
    /// OnClick del boton de conducir.
    /// </summary>
    public void DriveButton()
    {
        // Almost all UI is managed by other controllers, in the drive button we just load the Main Scene GAME which is persistent
        if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.GAME)
        {
            OpenMissionsPanel();
            GUIPnPause pausePanel = FindObjectOfType<GUIPnPause>();
            if (pausePanel)
            {
                pausePanel.Continue();
            }
            // In the game scene, driving just reopens the panel and resumes from pause; no scene
            // load.
            return;
        }
        // si no esta dentro del juego entonces...

        // Change: When driving, selected Cars last position is set. 

        ManagerCarLoader.instance.lastPointInteractionable = new PointInteractionable();

        if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU)         // pertenece a la escena 1Mainmenu
        {
            ManagerCarLoader.instance.lastPointInteractionable.position = ManagerPOIInfo.instance.poisGarage.spawnPoint;
            ManagerCarLoader.instance.lastPointInteractionable.rotation = ManagerPOIInfo.instance.poisGarage.rotation;
        }
        else if (ManagerScenes.instance.GetCurrentMainScene() == MainScene.WORKSHOP) 
        {
            ManagerCarLoader.instance.lastPointInteractionable.position = ManagerPOIInfo.instance.poisWorkshop.spawnPoint;
            ManagerCarLoader.instance.lastPointInteractionable.rotation = ManagerPOIInfo.instance.poisWorkshop.rotation;
        }

        // Launch Analytics event
        ManagerAnalitycs.instance.StartGame(ManagerCarLoader.instance.selectedCarInfo.ID, ManagerCarLoader.instance.selectedCarInfo.carProgress.level);

        ManagerScenes.instance.LoadMainScene(MainScene.GAME, true);
    }

}
