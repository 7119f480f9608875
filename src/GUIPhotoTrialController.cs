using UnityEngine;

/// <summary>
/// GUI photo controller.
/// </summary>
public class GUIPhotoTrialController : MonoBehaviour 
{
	public UIWidget wdTopBar;
	
	public UIWidget wdPhotoButton;
	public UIWidget wdPhotoWindow; 
	public GameObject wdAlreadyTaken;
	public GameObject wdSaveButton;

	public UISprite spFondo; 
	public UISprite spBottomLine;

	public UILabel lblTitle;

	public ScreenshotLogic screenshotLogic;

	public GameObject[] objectToHideScreenShoot;

	public GameObject popSavePhoto;
	
/* GETTERS ***************************************************************************************/
	
	private GameObject currentUIRoot
	{
		get
		{
			// This uses the first UIRoot in the list; with no root, or no UICamera under it, the
			// property throws.
			return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}
	}

/* MONOBEHAVIOR **********************************************************************************/

	void OnEnable()
	{

		// This assumes a photo entry point has already been used; if none has, entryPoint is null
		// and this throws.
		PhotoEntryPointBehaviour entryPoint = Scene2GameLogic.instance.GetLastEntryPhotoPointUsed();
		if(entryPoint.photoInfo.isDailyMission)
		{
			spFondo.color = Singleton<GUIUtils>.instance.PhotoDaily;
			spBottomLine.color = Singleton<GUIUtils>.instance.PhotoDailyDegradateBottom;
			lblTitle.text = Localization.Get("ingame_message_daily_photo_found");
		}
		else
		{
			spFondo.color = Singleton<GUIUtils>.instance.Blanco;
			spBottomLine.color = Singleton<GUIUtils>.instance.RojoReborde;
			lblTitle.text = Localization.Get("photo_found");
		}

		// The back button leaves photo mode by reloading the game scene.
		Singleton<BackButton>.instance.AddAction(EndPhotoMode);	
	}

	/// <summary>
	/// On camera mode button pressed.
	/// </summary>
	/// <remarks>
	/// Metodo comienza la secuencia para tomar fotografias
	/// </remarks> 
	public void TakeScreensShoot()
	{
		// The listed objects are passed to the screenshot logic so they can be hidden from the
		// capture.
		screenshotLogic.TakeScreensShoot(objectToHideScreenShoot, null,  OnScreenshotModeTaken);
	}

	/// <summary>
	/// On save screen.
	/// </summary>
	/// <remarks>
	/// Metodo para guardar la imagen en el carrete
	/// </remarks>
	public void SaveScreensShoot()
	{
		screenshotLogic.SaveScreenshot(OnScreenshoSaved);
	}

	public void OnScreenshotModeTaken()
	{
		wdTopBar.gameObject.SetActive(true);
		wdPhotoWindow.gameObject.SetActive(true);
		wdPhotoButton.gameObject.SetActive(false);

		//GAMELOGIC PHOTO
		PhotoEntryPointBehaviour entryPoint = Scene2GameLogic.instance.GetLastEntryPhotoPointUsed();

		// GUIWdPhotoWindow must sit on the same object as wdPhotoWindow.
		GUIWdPhotoWindow photoWindow = wdPhotoWindow.GetComponent<GUIWdPhotoWindow>();
		
		photoWindow.Refresh(entryPoint.photoInfo);
		
		// The entry point is told only after the window has been filled from its photo info.
		entryPoint.OnTakePhoto();
	}

	public void OnScreenshoSaved()
	{
		EndPhotoMode();
		// The pop-up is added under the UI camera object, so it is not a child of this controller.
		NGUITools.AddChild(currentUIRoot, popSavePhoto);
		NGUITools.SetActive(wdSaveButton.gameObject, false);
	}

	public void EndPhotoMode()
	{			
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
	}

	public void GoToCarStore()
	{
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.CAR_STORE, true);
	}
}
