/*
 * Keeps a label showing the hard currency paid per rewarded video, with thousands separators, set
 * on enable and on every ads-parameter reload.
 */
using UnityEngine;

public class GUIWdCreditStoreVideoRewards : MonoBehaviour {

	public UILabel lbCoins;
	
	void OnEnable(){
		
		AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
		OnReloadAdsParams ();
	}
	
	void OnDisable(){
		
		AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
	}
	
	private void OnReloadAdsParams () {
		lbCoins.text = Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo().ToString ("N0", Singleton<GUIUtils>.instance.ci);
	}
}
