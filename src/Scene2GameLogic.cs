/*
 * Coordinates the driving scene. Awake reads the drive control, hides the UI and sets up the car's
 * spawn point; Start loads the car, the minimap targets and the additive scenes, then shows the UI
 * again. Free and challenge mode are switched by raising static events that other components, such
 * as StuntReaderFreeMode, subscribe to. Pause and EndPause freeze and restore time and car sounds
 * and raise OnPause. The lazy instance accessor lets other objects reach the last used entry
 * points and the traffic container through this one scene object.
 */
using UnityEngine;

public delegate void FreeMode();
public delegate void ChallengeMode();
public delegate void Pause(bool pause);

public class Scene2GameLogic : MonoBehaviour
{
	public bool forcedOrbit = false;

	public DriveControl currentControl;

    public static event FreeMode OnFreeModeEnter;
    public static event ChallengeMode OnChallengeModeEnter;
    public static event Pause OnPause;

    /// <summary>
    /// Set by FreeModeEnter and ChallengeModeEnter only after their event has fired, so subscribers
    /// still see the previous value while handling it.
    /// </summary>
    public bool onChallenge { get; set; }

    public TargetMap targetMap;

    public Transform pnEntryPoints;
    public UIPanel pnHud;
	public UIRoot uiRoot2Game;
	public GameObject pnLoadingCanvas;
	public bool enterAChallenge;

    [HideInInspector]
    public UIPanel pnLevelUp;
    public bool isLevelUp;

    private static Scene2GameLogic _instance;
    /// <summary>
    /// The first access searches the scene and caches the result; if no instance exists it returns
    /// null and searches again on the next access.
    /// </summary>
    public static Scene2GameLogic instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Scene2GameLogic>();
            }
            return _instance;
        }
    }

    private EntryPointBehaviour lastEntryPointUsed;
    private PhotoEntryPointBehaviour lastEntryPhotoPointUsed;

    [HideInInspector]
    public bool mapFromRadar;

    [Header("Debug SpawnPoint")]
    public bool DEBUGLOGIC;
    public Transform spawnPoint;

    [Header("Traffic References")]
    public GameObject trafficContainer;
    public Transform directionalLightWorld;

    [Header("Vehicle AxesInput")]
    public VehicleAxesInput vehicleAxesInput;

    public string[] AditiveScenes;
    public GameObject[] AditiveScenesIfNotChallengeMode;

    private void Awake()
    {
        currentControl = Singleton<ManagerPlayerSettigns>.instance.driveControl;

        // Both UI roots stay hidden until Start has loaded the car and scenes, and are shown again
        // at its end.
        NGUITools.SetActive(uiRoot2Game.gameObject, false);
        NGUITools.SetActive(pnHud.gameObject, false);

		//LOGICA CASO DEBUG
		if(DEBUGLOGIC)
			Debug.LogError("DEBUG LOGIC ACTIVADO: spawnpoint del coche segun spawnpoint debug , accesibles todos los coleccionables, instanciadas todas los kits de upgrade");

		// Uses the serialized spawn point only when no interaction point is stored yet, so a point
		// stored earlier is kept.
		if (Singleton<ManagerCarLoader>.instance.lastPointInteractionable == null) {
			Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable (spawnPoint);
		}

		//LOGICA CASO DEBUG
		if(DEBUGLOGIC){
			Debug.LogError( "COCHE COLOCADO EN POSICION DEBUG");
			// In debug mode the stored point is moved to the debug spawn position even if it
			// already existed.
			Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = spawnPoint.transform.position;
		}
    }

    private void Start()
    {
		// The car has to exist before targetMap.Init runs.
		Singleton<ManagerCarLoader>.instance.InstantiateCar();

		// Make the TargetMap initialize itself after everything else, because it
		// needs the car to be loaded to placing the targets on the minimap.
    	targetMap.Init ();

        AddAditiveScenes();

        NGUITools.SetActive(uiRoot2Game.gameObject, true);
        NGUITools.SetActive(pnHud.gameObject, true);
    }

    private void OnEnable(){
        // The traffic container can be created after this object; the handler keeps whichever
        // container was reported last.
        TrafficComunicationEvents.OnTrafficContainerCreated += OnTrafficContainerCreated;
    }

    private void OnDisable(){
        TrafficComunicationEvents.OnTrafficContainerCreated -= OnTrafficContainerCreated;

    }

    public void OnTrafficContainerCreated(GameObject trafficCarParent){
        trafficContainer = trafficCarParent;
    }

    public void AddAditiveScenes()
    {
        // Each listed name is loaded as an additive scene with AdvScene.NONE.
        for (int i = 0, max = AditiveScenes.Length; i < max; i++)
        {
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(AditiveScenes[i], AdvScene.NONE), false);
        }
        AddAditiveOnChalengeExit();
    }
    public void AddAditiveOnChalengeExit()
    {
        // Objects are only reactivated when the scene manager is not heading into a challenge,
        // whereas RemoveditiveOnChalengeEnter hides them unconditionally.
        if (!Singleton<ManagerScenes>.instance.goToChallenge)
        {
            for (int i = 0, max = AditiveScenesIfNotChallengeMode.Length; i < max; i++)
            {
                AditiveScenesIfNotChallengeMode[i].SetActive(true);
            }
        }
    }
    public void RemoveditiveOnChalengeEnter()
    {
        for (int i = 0, max = AditiveScenesIfNotChallengeMode.Length; i < max; i++)
        {
            AditiveScenesIfNotChallengeMode[i].SetActive(false);
        }
    }
    
    public void FreeModeEnter()
    {
        // Static events are null when nothing is subscribed, so each one is checked before it is
        // raised.
        if (OnFreeModeEnter != null)
        {
            OnFreeModeEnter();
        }
        onChallenge = false;
    }
    public void ChallengeModeEnter()
    {
        if (OnChallengeModeEnter != null)
        {
            OnChallengeModeEnter();
        }
        onChallenge = true;
    }

	public void SetLastEntryPointUsed(EntryPointBehaviour info){
		this.lastEntryPointUsed = info;
	}

	public EntryPointBehaviour GetLastEntryPointUsed(){
		return this.lastEntryPointUsed;
	}

	public void SetLastEntryPhotoPointUsed(PhotoEntryPointBehaviour info){
		this.lastEntryPhotoPointUsed = info;
	}

	public PhotoEntryPointBehaviour GetLastEntryPhotoPointUsed(){
		return this.lastEntryPhotoPointUsed;
	}

    public void Pause()
    {
        // A time scale of 0 halts physics and scaled-time waits such as the challenge countdown.
        Time.timeScale = 0;
        Singleton<ManagerAudio>.instance.effectsAudioController.muteCarEffects();
        if (OnPause != null)
            OnPause(true);
    }

    public void EndPause()
    {
		// Re-reads the drive control so a setting changed during the pause takes effect.
		currentControl = Singleton<ManagerPlayerSettigns>.instance.driveControl;
        Singleton<ManagerAudio>.instance.effectsAudioController.unMuteCarEffects();
        // Time is restored before OnPause(false) is raised, so listeners see the game running.
        Time.timeScale = 1;

        if (OnPause != null)
            OnPause(false);
    }
}
