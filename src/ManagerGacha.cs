/*
 * Runs the timed free gacha. A ChronometerItemsController, saved under a key built from the bundle
 * identifier, tracks when the next free item is available; it is rebuilt in Start and on every
 * AutoLoad signal. LaunchGacha and CloseGacha show or hide a single copy of the gacha panel prefab
 * under the first UIRoot's camera object. TakeItem restarts the chronometer, AddTime passes time
 * to it and can raise OnGachaAvaliable, and OnFinishedLoading shows the availability panel in some
 * scenes. The subscriptions made in OnEnable are removed in OnDisable.
 */
using UnityEngine;
using DraraVia;
using System;

public class ManagerGacha : Singleton<ManagerGacha>, ITimeable {

	/// <summary>
	/// Llamar a este CallBack en el momento en que se pueda jugar un gacha.
	/// </summary>
	public static event GachaAvaliableCallBack OnGachaAvaliable;
	public delegate void GachaAvaliableCallBack();

	/// <summary>
	/// Prefixing the bundle identifier keeps this chronometer's saved data per app.
	/// </summary>
	private string KEY_PLAYER_PREFS {
		get {
			return Application.bundleIdentifier + "_ManagerGacha";
		}
	}

	/// <summary>
	/// Load converts this to seconds for the chronometer, so a value of 5 becomes 300.
	/// </summary>
	public int minutesFirstTime;

	[SerializeField]
	public ChronometerItemsController chronoController;

	[Header("PREFABS PANELES INFORMATIVOS")]
	public GameObject pnGachaAvailable;
	private GameObject pnGachaAvailableDummy;
	[Header("PANEL GACHA A INSTANCIAR")]
	public GameObject pnGacha;
	private GameObject pnGachaDummy;

	/// <summary>
	/// Set to true in every OnEnable and read only by OnFinishedLoading; nothing in this class
	/// clears it.
	/// </summary>
	public static bool mustShowPanelGachaAvailable;

	public bool isItemAvailable {
		get {
			return chronoController.data.isAvailable;
		}
	}
	// Use this for initialization
	private void OnEnable()
	{
		Debug.Log ("ManagerGacha.OnEnable:::::::::::::" + this.gameObject.name + "     " + this.pnGacha.gameObject.name);
		ManagerGacha.mustShowPanelGachaAvailable = true;
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
		ManagerScenes.OnFinishedLoading += OnFinishedLoading;
	}

	private void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
	}

	void Start () {
		Debug.Log ("ManagerGacha.Start：：：：：：：：：：：：：" + this.gameObject.name+"    "+this.pnGacha.gameObject.name);
		// Looks up the pay buttons by child path inside the panel prefab and logs each UIButton's
		// onClick method names.
		Component[] finishPayButtonComponents = pnGacha.transform.Find ("wdGachaRewards/wdFinishElements/wdPayButton_50").GetComponents<Component> ();
		for (int j = 0; j < finishPayButtonComponents.Length; j++)
		{
			Component component = finishPayButtonComponents[j];
			if ( component.GetType().ToString ().Equals( "UIButton") ) {
				UIButton btn = component as UIButton;
				for (int h = 0; h < btn.onClick.Count; h++) {
					Debug.Log ("btn::::::::::::::" + btn.onClick[h].methodName);
				}
			}
		}
		Debug.Log ("11111111111111111111111");
		Component[] mainPayButtonComponents = pnGacha.transform.Find ("wdGachaMain/wdPayButton_50").GetComponents<Component> ();
		for (int j = 0; j < mainPayButtonComponents.Length; j++)
		{
			Component component = mainPayButtonComponents[j];
			if ( component.GetType().ToString ().Equals( "UIButton") ) {
				UIButton btn = component as UIButton;
				for (int h = 0; h < btn.onClick.Count; h++) {
					Debug.Log ("wdPayButton_50::::::::::::::" + btn.onClick[h].methodName);
				}
			}
		}

        Load ();

		// The "AndroidCallUnity" object with its YAdsController is created only when no object of
		// that name exists, so running Start again does not add a second one.
		if (GameObject.Find ("AndroidCallUnity") == null) {
			GameObject continueRewardedVideoObj = new GameObject ("AndroidCallUnity");
			continueRewardedVideoObj.AddComponent<YAdsController> ();
        }

	}

	void OnStopSave(bool mustStopToSave) {
		chronoController.StopSave (mustStopToSave);
	}

	private void Load(){
        // Each call replaces the chronometer object with a new one built from the DAO's time
        // between items and the first-time delay.
        chronoController = new ChronometerItemsController (KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.gachaDAO.GetTimeBetweenItems (), minutesFirstTime*60);

        chronoController.Load (false);
	}
	/// <summary>
	/// Launchs the gacha.
	/// </summary>
	public void LaunchGacha(){
		Debug.Log ("ManagerGacha.LaunchGacha:::::::::::" + this.gameObject.name + "    " + this.pnGacha.gameObject.name);
		YAdsController.ShowFullVideo (3, "任务界面、地图界面、商店界面弹出全屏视频 默认概率50%弹出");

		// On first launch the prefab is instantiated. Later launches reactivate that copy. The
		// prefab itself is deactivated in both branches, so only the copy shows.
		if (pnGachaDummy == null)
		{
			pnGachaDummy = NGUITools.AddChild(currentUIRoot, pnGacha);
			pnGacha.gameObject.SetActive(false);
          
		}else{
			Debug.Log ("this.pnGachaDummy:::::::::::::" + this.pnGachaDummy.gameObject.name);
            pnGachaDummy.gameObject.SetActive (true);
			pnGacha.gameObject.SetActive (false);
		}
	}

    private GameObject currentUIRoot{
        get{
            // Parents panels to the object that holds the UICamera under the first UIRoot in the
            // list.
            return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
        }
    }

	/// <summary>
	/// Closes the gacha.
	/// </summary>
	public void CloseGacha(){
        if (pnGachaDummy != null){
            NGUITools.SetActive(pnGachaDummy.gameObject, false);
        }
	}

	/// <summary>
	/// Agrega tiempo para el gacha
	/// </summary>
	/// <param name="timeAmount">Cantidad de horas a agregar.</param>
	public void AddTime( double timeAmount ){
		// OnGachaAvaliable is raised only when chronoController.AddTime returns true, and
		// GachaController.ResetAll listens to it. The notification's timeLeft is updated in either
		// case.
		if( chronoController.AddTime( timeAmount) ) { // si se modifica el tiempo, y el timepo sea igual a cero
			if (OnGachaAvaliable != null) OnGachaAvaliable();
		}
		Singleton<LocalNotificationsManager>.instance.notificacionGacha.timeLeft = chronoController.data.timeLeft;
	}
	/// <summary>
	/// Reloads and starts the cronometer
	/// </summary>
	public void TakeItem(){
		chronoController.Reload ();
	}

	private void OnFinishedLoading(){

		MainScene currentScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene();
		bool mustShow = false;
		// Only the main menu, workshop and car store set mustShow; every other scene leaves it
		// false.
		switch (currentScene) {
		case MainScene.MAIN_MENU:
			mustShow = true;
			break;
		case MainScene.WORKSHOP:
			mustShow = true;
			break;
		case MainScene.CAR_STORE:
			mustShow = true;
			break;
		default:
			break;
		}


		if (ManagerGacha.mustShowPanelGachaAvailable) {
			if (mustShow && isItemAvailable) {
				ShowPanelGachaAvailable ();
			}
		}
	}


	/// <summary>
	/// SHOW THE PANEL  WHEN ITS AVAILABLE
	/// </summary>
	private void ShowPanelGachaAvailable (){
		if (pnGachaAvailable == null) { // si no hay componente para mostrar el mensaje, NO muestra nada
			return;
		}

		// The availability panel is instantiated once, and later calls only reactivate that copy.
		if (pnGachaAvailableDummy == null) {
            pnGachaAvailableDummy = NGUITools.AddChild(currentUIRoot, pnGachaAvailable);
		} else {
			pnGachaAvailableDummy.gameObject.SetActive (true);
		}
	}

}
