/*
 * Player progress panel. On enable it runs the time manager's internet check and tells the
 * roulette manager the panel is open; on disable it clears that flag. A button forwards to the
 * exploration progress view.
 */
using UnityEngine;

public class GUIPnPlayerProgress : MonoBehaviour {
	//--------------------------
	//			MEMBERS
	//--------------------------
	public GUIWdProgress guiWdProgress;

	//---------------------------
	//			EVENTS
	//---------------------------
	void OnEnable(){
		Singleton<ManagerTime> .instance.CheckInternetPopup ();
		Singleton<ManagerRoulette> .instance.isPlayerProgressOpened = true;
	}

	void OnDisable(){
		// The reset is skipped when the roulette instance no longer exists at disable time.
		if (Singleton<ManagerRoulette> .instance != null) {
			Singleton<ManagerRoulette> .instance.isPlayerProgressOpened = false;
		}
	}

	public void OpenExplorationProgress () {
		guiWdProgress.ShowExplorationProgress ();
	}
}
