using UnityEngine;

/// <summary>
/// Controller game.
/// Controla los menus del juego y las llamadas al motor de fisicas y de modo de juego
/// Controla separar el juego del menu aportando la gestion de la pausa
/// </summary>
public class GUIControllerGame : MonoBehaviour 
{
	//atributos
	public GUIWdHUD guiWdHUD;
	public GUIPnPause guiPnPause;
	public GameObject persistenElements;
	public UIPanel pnSettings;
	public delegate void PauseFunctionDelegate();
	private PauseFunctionDelegate pauseFunction;
	public delegate void BackPauseFunctionDelegate();
	private BackPauseFunctionDelegate backPauseFunction;

	//singleton
	private static GUIControllerGame _instance;

	public static GUIControllerGame instance
	{
		get
		{
			if(_instance == null)
			{
				// The instance is found lazily and cached; if no object exists in the scene this
				// returns null on each call.
				_instance = FindObjectOfType(typeof(GUIControllerGame)) as GUIControllerGame;
			}
			
			return _instance;
		}
	}

	//Monobehaviours
	void Start()
	{
		Debug.Log("GUIControllerGame.Start::::::::::::::::::::::" + gameObject.name);
		// Both delegates must be set before OnClosePause runs, since it calls backPauseFunction
		// without a null check.
		SetPauseFreeModeFunction();
		SetBackPauseFreeModeFunction();
		// Starting in the closed-pause state registers OnPause on the back button and puts the HUD
		// in play mode.
		OnClosePause();
		transform.Find("pnPause_10/wdPause/wdOffer").gameObject.SetActive(false);
	}

	public void SetPauseFunction(PauseFunctionDelegate pauseFunction)
	{
		this.pauseFunction = pauseFunction;
	}

	public void SetPauseFreeModeFunction()
	{
		SetPauseFunction(PauseFreeMode);
	}

	public void SetBackPauseFunction(BackPauseFunctionDelegate backPauseFunction)
	{
		this.backPauseFunction = backPauseFunction;
	}

	public void SetBackPauseFreeModeFunction()
	{
		SetBackPauseFunction(ModeGame);
	}

	/// <summary>
	/// On pause presionado .
	/// Este es llamado por la gui cuando el usuario presiona el boton de pausa
	/// Muestra el menu de pausa y llama al gamelogic
	/// Habilita el backbutton para la pausa con el ep action 
	/// </summary>
	public void OnPause()
	{
		// The interstitial request is made on every pause, before the pause menu is shown.
		YAdsController.ShowInsert(1, "暂停界面 默认100%弹出");
		pauseFunction();
		// Pause and close each register the other on the back button, so the back key toggles
		// between them.
		Singleton<BackButton>.instance.AddAction(OnClosePause);
		Scene2GameLogic.instance.Pause();
	}
	/// <summary>
	/// On close pause.
	/// Este es llamado por la gui cuando el usuario desea volver a jugar, sea clickendo la flechita o usando el boton de retroceso en el tlf
	/// Llamar al gamelogic y ocultar el menu de pausa
	/// Habilita el backButton p/ la pausa
	/// </summary>
	public void OnClosePause()
	{
		backPauseFunction();
		Singleton<BackButton>.instance.AddAction(OnPause);
		Scene2GameLogic.instance.EndPause();
	}

	/// <remarks>
	/// Este evento salta con el third step
	/// del popup de quick win
	/// </remarks>
	public void OnClosePauseThirdStepFinished()
	{
		OnClosePause();
		// OnClosePause has already registered OnPause, so this registers it a second time.
		Singleton<BackButton>.instance.AddAction(OnPause);
	}

	private void PauseFreeMode()
	{
		guiWdHUD.gameObject.SetActive(false);
		persistenElements.gameObject.SetActive(true);
		guiPnPause.gameObject.SetActive(true);
	}

	private void ModeGame()
	{
		guiWdHUD.gameObject.SetActive(true);
		persistenElements.gameObject.SetActive(false);
		guiPnPause.gameObject.SetActive(false);
		pnSettings.gameObject.SetActive(false);
	}

	public void Settings()
	{
		guiWdHUD.gameObject.SetActive(false);
		persistenElements.gameObject.SetActive(true);
		pnSettings.gameObject.SetActive(true);
	}
	
	public void HideHUD()
	{
		guiWdHUD.gameObject.SetActive(false);
	}
	
	public void ShowHUD()
	{
		guiWdHUD.gameObject.SetActive(true);
	}
	/// <summary>
	/// Leaving a challenge restores the free-mode pause and resume handlers.
	/// </summary>
	public void UpdateGUIChallenge(bool onChallenge)
	{
		guiWdHUD.UpdateHUDChallenge(onChallenge);
		if(!onChallenge)
		{
			SetPauseFunction(PauseFreeMode);
			SetBackPauseFunction(ModeGame);
		}
	}
	
	void Update()
	{
		// This lookup runs every frame and throws if the path no longer exists under this
		// transform.
		transform.Find("pnHUD_2/wdPhotoButton").gameObject.SetActive(false);
	}
}
