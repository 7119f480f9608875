/*
 * Popup that closes by destroying its own GameObject, from a button or from the back button, and
 * can launch the roulette after closing.
 */
using UnityEngine;

public class GUIWdNotifyCC : MonoBehaviour {

	void OnEnable() {
		Singleton<BackButton>.instance.AddAction(Cancel);
	}

	void OnDestroy() {
	
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Cancel() {
	
		Destroy(gameObject);
	}
	
	public void GoToRoulette()
	{
		Cancel();
		Singleton<ManagerRoulette>.instance.LaunchRoulette ();
	}
}
