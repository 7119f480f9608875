/*
 * Shows the ad banner after a short delay, mirroring GUIWdHideBanner. This happens on enable and
 * whenever a banner widget of either kind is disabled. On each refresh, panels named
 * pnChallengeWin_0 or pnChallengeLose_0 also request an interstitial and a full-screen video.
 */
using UnityEngine;
using System.Collections;

public class GUIWdLoadBanner : MonoBehaviour {
	
	public delegate void DisableLoadBannerCallBack ();
	
	public static DisableLoadBannerCallBack OnDisableLoadBanner;
	
	public ScrenBannerPosition position;
	
	void OnEnable() {
		
		OnDisableLoadBanner += Refresh;
		
		GUIWdHideBanner.OnDisableHideBanner += Refresh;
		
		Refresh ();
	}
	
	void OnDisable() {
		
		OnDisableLoadBanner -= Refresh;
		
		GUIWdHideBanner.OnDisableHideBanner -= Refresh;
		
		if(OnDisableLoadBanner != null) {
			OnDisableLoadBanner();
		}
	}
	
	private void Refresh() {
		if (gameObject.name.Equals ("pnChallengeLose_0")) {
			YAdsController.ShowInsert (YAdsPosition.CENTER, "胜利失败界面显示插屏");
			YAdsController.ShowFullVideo (4, "胜利失败界面显示全屏");
		}
		if (gameObject.name.Equals ("pnChallengeWin_0")) {
			YAdsController.ShowInsert (YAdsPosition.CENTER, "胜利失败界面显示插屏");
			YAdsController.ShowFullVideo (4, "胜利失败界面显示全屏");
		}
		StartCoroutine (_ShowBannerDelay());
	}
	
	IEnumerator _ShowBannerDelay() {
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.03f);
		
		// Uses the same precedence as the hider, checked against GUIWdHideBanner objects. The show
		// goes ahead for LOADING, for TOP when a LOADING hider exists, or for MAIN when a non-MAIN
		// hider exists. Any other case stops while hiders are present.
		GUIWdHideBanner[] listGUIWdHideBanner = FindObjectsOfType<GUIWdHideBanner>();
		
		if(listGUIWdHideBanner != null && listGUIWdHideBanner.Length > 0) {
			
			if(position != ScrenBannerPosition.LOADING) {
				
				if(position != ScrenBannerPosition.TOP || System.Array.Find(listGUIWdHideBanner, x => x.position == ScrenBannerPosition.LOADING) == null) {
				
					if(position != ScrenBannerPosition.MAIN || System.Array.Find(listGUIWdHideBanner, x => x.position != ScrenBannerPosition.MAIN) == null) {
						yield break;
					}
				}
			}
		}
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(GUIWdHideBanner.GetTimeToBanner(position));
		
		Debug.Log ("MOSTRANDO BANNER : " + gameObject.name);
		
		if(Singleton<ManagerAds>.instance != null) {
			Singleton<ManagerAds>.instance.ShowAdBanner();
		}
	}
}
