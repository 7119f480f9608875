/*
 * Switches a button between its available and unavailable rewarded-video states. Refresh runs on
 * enable, when internet becomes available, when an ad reward becomes available, and again 0.5
 * seconds after every Refresh, so it keeps polling while enabled. Failed stops that loop and
 * forces the unavailable state until something calls Refresh again.
 */
using UnityEngine;
using System.Collections;

public class GUIWdVideoRewardButton : MonoBehaviour {
	
	public UIWidget wdClaimOn;
	
	public UIWidget wdClainOf;
	
	public UILabel lbNoVideoReason;
	
	public bool needLimit;
	
	void OnEnable() {
		
		ManagerTime.OnInternetAvaliableCallBack += Refresh;
		
		ManagerAds.OnAdsFailed += Failed;
		
		ManagerAds.OnAdsRewardAvailable += Refresh;
		
		Refresh ();
	}
	
	void OnDisable() {
		
		ManagerTime.OnInternetAvaliableCallBack -= Refresh;
		
		ManagerAds.OnAdsFailed -= Failed;
		
		ManagerAds.OnAdsRewardAvailable -= Refresh;
		
		if(lbNoVideoReason != null) {
			lbNoVideoReason.GetComponent<TweenColor>().ResetToBeginning();
		}
		
		StopAllCoroutines ();
	}
	
	/// <summary>
	/// Regaining focus schedules a refresh after 0.5 seconds, and losing focus stops the polling
	/// loop.
	/// </summary>
	void OnApplicationFocus(bool hasFocus){
		
		if(hasFocus){
			
			StartCoroutine(RefreshCorroutine());
		}
		else{
			StopAllCoroutines();
		}
	}
	
	IEnumerator RefreshCorroutine(){
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);
		
		Refresh();
	}
	
	public void Refresh() {
		
		// Until the COPPA prompt has been shown, the claim widgets keep whatever state they
		// already had.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false)) {
			
			NGUITools.SetActive (this.wdClaimOn.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward(this.needLimit));
			NGUITools.SetActive (this.wdClainOf.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward(this.needLimit));
		}
		
		//check internet
		if (Singleton<ManagerTime>.instance.isInternetAvailable == false) {
			this.lbNoVideoReason.text = "E";
		}
		else {
			this.lbNoVideoReason.text = "F";
		}
		
		// Stopping first leaves only one pending refresh, so repeated calls do not stack extra
		// loops.
		StopAllCoroutines ();
		StartCoroutine (RefreshCorroutine ());
	}
	
	void Failed() {
		
		StopAllCoroutines ();
		
		//Hide video window
		NGUITools.SetActive (this.wdClaimOn.gameObject, false);
		NGUITools.SetActive (this.wdClainOf.gameObject, true);
		this.lbNoVideoReason.text = "E";
	}
	
	public void NoVideoEffect() {
		this.lbNoVideoReason.GetComponent<TweenColor>().PlayForward();
	}
}
