/*
 * Runs the credit-store popup. It toggles the no-ads label and the video-reward widgets, and it
 * closes the popup through ManagerCreditStore. While enabled it listens for reward-availability
 * events from ManagerAds. When the store was opened because hard currency was short, it also
 * registers the close action with the back button. OnDisable undoes both and clears
 * OpenFromNeedHard, so the next opening starts without that flag.
 */
using UnityEngine;

public class GUIWdCreditStoreController : MonoBehaviour {
	
	public UIWidget wdVideoOff;
	
	public UIWidget wdVideoReward;
	
	public UIWidget wdVideoRewardCompleted;
	
	public TweenScale tweenGoldIcon;
	
	public UILabel lbNoAds;
	
	void OnEnable() {
		
		ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
		
		Singleton<ManagerTime>.instance.CheckInternetPopup();
		
		NGUITools.SetActive(lbNoAds.gameObject, !Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem);
		
		if(Singleton<ManagerBilling>.instance.OpenFromNeedHard) {
			Singleton<BackButton>.instance.AddAction(CloseCreditStorePopUp);
		}
	}

	void OnDisable() {
		
		ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;
		
		// The flag must still be set at this point, so that the back action added in OnEnable is
		// removed before the flag is cleared below. The null checks cover the case where the
		// singletons are already gone.
		if(Singleton<ManagerBilling>.instance != null && Singleton<ManagerBilling>.instance.OpenFromNeedHard && Singleton<BackButton>.instance != null) {
	
			Singleton<BackButton>.instance.RemoveAction(CloseCreditStorePopUp);
		}
		
		if(Singleton<ManagerBilling>.instance != null) {
			Singleton<ManagerBilling>.instance.OpenFromNeedHard = false;
		}
	}
	
	public void CloseCreditStorePopUp() {
		GUIWdTopBar.instance.UpdateTopBarButtons();
		NGUITools.SetActive(Singleton<ManagerCreditStore>.instance.pnInstantiate, false);
	}
	
	public void GoToRoulette() {
		
		CloseCreditStorePopUp();
		
		Singleton<ManagerRoulette>.instance.LaunchRoulette();
	}
	
	/// <summary>
	/// Starts a rewarded video that pays the hard-currency amount from adsDAO and calls
	/// ResetGoldVideoRewardWidget when done. It then rechecks eligibility to show or hide the
	/// video-off widget.
	/// </summary>
	public void GiveCreditsByAds() {
		
		if(Singleton<ManagerAds>.instance.CanWathcVideoReward(true)) {
			Singleton<ManagerAds>.instance.LoadVideoReward_GiveCurrency(new Price(Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo(), CurrencyType.HARD_CURRENCY), ResetGoldVideoRewardWidget);
		}
		
		NGUITools.SetActive(wdVideoOff.gameObject, !Singleton<ManagerAds>.instance.CanWathcVideoReward(true));
	}
	
	public void RewardAnimation() {
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, true);
		tweenGoldIcon.PlayForward();
	}
	
	public void ResetGoldVideoRewardWidget() {
		
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward(true));
		tweenGoldIcon.ResetToBeginning();
		NGUITools.SetActive(wdVideoRewardCompleted.gameObject, false);
	}
	
	private void OnAdsRewardAvailable() {
		
		NGUITools.SetActive(wdVideoReward.gameObject, Singleton<ManagerAds>.instance.CanWathcVideoReward(true));
	}
}
