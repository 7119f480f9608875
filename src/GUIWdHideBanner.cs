/*
 * Hides the ad banner when this widget is enabled and, if its position wins, hides it again after
 * a short delay. Disabling any hide or load banner widget makes every enabled widget of either
 * kind refresh. This happens because each kind subscribes to the other's disable event and raises
 * its own.
 */
using UnityEngine;
using System.Collections;

public class GUIWdHideBanner : MonoBehaviour {
	
	public delegate void DisableHideBannerCallBack ();
	
	public static DisableHideBannerCallBack OnDisableHideBanner;
	
	public ScrenBannerPosition position;
	
	void OnEnable() {
		
		OnDisableHideBanner += Refresh;
		
		GUIWdLoadBanner.OnDisableLoadBanner += Refresh;
		
		Refresh ();
	}
	
	void OnDisable() {
		
		OnDisableHideBanner -= Refresh;
		
		GUIWdLoadBanner.OnDisableLoadBanner -= Refresh;
		
		if(OnDisableHideBanner != null) {
			OnDisableHideBanner();
		}
	}
	
	private void Refresh() {
		
		if(Singleton<ManagerAds>.instance) {
			Singleton<ManagerAds>.instance.HideAdBanner();
		}
		
		StartCoroutine (_HideBannerDelay ());
	}
	
	IEnumerator _HideBannerDelay() {
		
		// While GUIWdLoadBanner objects exist, the delayed hide goes ahead only when this widget
		// is LOADING, when it is TOP and a LOADING loader exists, or when it is MAIN and a
		// non-MAIN loader exists. For example, a TOP hider facing only a MAIN loader stops here.
		GUIWdLoadBanner[] listGUIWdLoadBanner = FindObjectsOfType<GUIWdLoadBanner>();
		
		if(listGUIWdLoadBanner != null && listGUIWdLoadBanner.Length > 0) {
			
			if(position != ScrenBannerPosition.LOADING) {
				
				if(position != ScrenBannerPosition.TOP || System.Array.Find(listGUIWdLoadBanner, x => x.position == ScrenBannerPosition.LOADING) == null) {
					
					if(position != ScrenBannerPosition.MAIN || System.Array.Find(listGUIWdLoadBanner, x => x.position != ScrenBannerPosition.MAIN) == null) {
						yield break;
					}
				}
			}
		}
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(GUIWdHideBanner.GetTimeToBanner(position));

		Debug.Log ("OCULTANDO BANNER : " + gameObject.name);
		
		if(Singleton<ManagerAds>.instance != null) {
			Singleton<ManagerAds>.instance.HideAdBanner();
		}
	}
	
	/// <summary>
	/// Delay in seconds: MAIN 0.05, TOP 0.1, LOADING 0.2, and any other position 0.05. The loader
	/// adds its own 0.03, so a MAIN show (0.08) happens before a LOADING hide (0.2).
	/// </summary>
	public static float GetTimeToBanner(ScrenBannerPosition bannerType) {
		
		switch(bannerType) {
		case ScrenBannerPosition.MAIN:
			return 0.05f;
		case ScrenBannerPosition.TOP:
			return 0.1f;
		case ScrenBannerPosition.LOADING:
			return 0.2f;
		default:
			return 0.05f;
		}
		
	}
}
