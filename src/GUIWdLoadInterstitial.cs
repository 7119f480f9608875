/*
 * Each enable waits delay seconds (0.3 by default) and then asks ManagerAdsChronometer to load the
 * ads preview.
 */
using UnityEngine;
using System.Collections;

public class GUIWdLoadInterstitial : MonoBehaviour {
	
	public float delay = 0.3f;
	
	void OnEnable() {
		StartCoroutine(_ShowVideoDelay());
	}
	
	IEnumerator _ShowVideoDelay() {
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(this.delay);

		Singleton<ManagerAdsChronometer>.instance.LoadAdsPreview();
	}
}
