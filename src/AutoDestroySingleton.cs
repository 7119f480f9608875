/*
 * On start, logs a reset message, waits one second through CoroutineUtil, then asks the scene
 * manager to load the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroySingleton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(OnPlayerPrefsCloudCoroutine());

	}


	IEnumerator OnPlayerPrefsCloudCoroutine()
	{
		Logger.Log("Reseting..");
		yield return CoroutineUtil.WaitForUnscaledSeconds(1f);
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, false);
	}
}
