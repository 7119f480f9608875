/*
 * Asks what to do when the cloud save belongs to a different account. The back button component is
 * disabled while this window is enabled. ChooseLocal sets the cloud controller's
 * disableCloudByConflictUser flag. ChooseCloud passes the store given to Init to
 * OverriteDifferentsAccounts. Both choices destroy the window at once.
 */
using UnityEngine;

public class GUIWdCloudConflictBetweenUser : MonoBehaviour {

	//-------------------------------------------------------
	//							Variables
	//-------------------------------------------------------

	PlayerPrefStore store;

	//-------------------------------------------------------
	//							Events
	//-------------------------------------------------------
	void OnEnable () {
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.enabled = false;
		}
	}

	void OnDisable () {
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.enabled = true;
		}
	}

	public void Init (PlayerPrefStore store){
		this.store = store;
	}

	public void ChooseLocal () {
		Logger.Log ("GUIWdCloudConflictBetweenUser", "ChooseLocal ");
		Singleton<ManagerPlayerPrefs>.instance.cloudController.disableCloudByConflictUser = true;
		// DestroyImmediate runs OnDisable right away, which re-enables the back button before this
		// call returns.
		DestroyImmediate (gameObject);
	}

	public void ChooseCloud () {
		Logger.Log ("GUIWdCloudConflictBetweenUser", "ChooseCloud ");
		Singleton<ManagerPlayerPrefs>.instance.cloudController.OverriteDifferentsAccounts (store);
		DestroyImmediate (gameObject);
	}
}
