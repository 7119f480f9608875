/*
 * Popup shown when hard currency is short. It states the needed amount, offers two packs sized to
 * the shortfall, and links to the full store. Init must be called to fill the label and the
 * buttons, and both buttons get Cancel as their purchase callback. GoToCreditStore sets
 * OpenFromNeedHard before loading the store and then closes this popup.
 */
using UnityEngine;

public class GUIWdNotifyHC : MonoBehaviour {

	public UILabel lblAmountNeeded;

	public GUIWdCreditStoreButton guiWdCreditStoreButton1;

	public GUIWdCreditStoreButton guiWdCreditStoreButton2;
	
	public UIWidget wdGoToStore;

	void OnEnable() {
		
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.negativeClic);
		
		// The store link is hidden while ManagerCreditStore reports isRewindOpened.
		NGUITools.SetActive(this.wdGoToStore.gameObject, !Singleton<ManagerCreditStore>.instance.isRewindOpened);
		
		Singleton<BackButton>.instance.AddAction(Cancel);
	}

	void OnDestroy() {
	
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Cancel() {
		
		try { 
			if (this.gameObject != null) {
				Destroy(gameObject);
			}
		}
		catch (System.NullReferenceException) {
			
		}

	}
	
	public void GoToCreditStore()
	{
		
		Singleton<ManagerBilling>.instance.OpenFromNeedHard = true;
		
		Singleton<ManagerCreditStore>.instance.LoadCreditStore ();
		
		Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.PANEL_INSUFICIENT_HC);

		Cancel();
	}

	public void Init(int amountToPay) {

		this.lblAmountNeeded.text = string.Format(Localization.Get("shop_not_enough_sc"),amountToPay);

		CreditStore firstCreditStore = CreditStore.DEFINITIVE_PACK;
		CreditStore secondCreditStore = CreditStore.DEFINITIVE_PACK;
		int balanceHC =Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);
		// Worked example: with amountToPay 500 and a balance of 120, amount is 380. The first pack
		// whose gain covers 380 is offered along with the next larger pack.
		int amount = amountToPay - balanceHC;

		// Pack index 0 through 5 is paired with MINI_PACK through DEFINITIVE_PACK in order. If no
		// pack covers the shortfall, both choices stay DEFINITIVE_PACK.
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[0].gainPack().amount>=amount) {
			firstCreditStore = CreditStore.MINI_PACK;
			secondCreditStore = CreditStore.SMALL_PACK;
			}else
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[1].gainPack().amount>=amount) {
			firstCreditStore = CreditStore.SMALL_PACK;
			secondCreditStore = CreditStore.MEDIUM_PACK;
		}else
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[2].gainPack().amount>=amount) {
				firstCreditStore = CreditStore.MEDIUM_PACK;
				secondCreditStore = CreditStore.BIG_PACK;
		}else
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[3].gainPack().amount>=amount) {
				firstCreditStore = CreditStore.BIG_PACK;
				secondCreditStore = CreditStore.MEGA_PACK;
		}else
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[4].gainPack().amount>=amount) {
				firstCreditStore = CreditStore.MEGA_PACK;
				secondCreditStore = CreditStore.DEFINITIVE_PACK;
		}else
		if(Singleton<ManagerBilling>.instance.storeAssets.packs[5].gainPack().amount>=amount) {
				firstCreditStore = CreditStore.DEFINITIVE_PACK;
				secondCreditStore = CreditStore.DEFINITIVE_PACK;
		}

		this.guiWdCreditStoreButton1.UpdateInfo(firstCreditStore, this.Cancel);
		this.guiWdCreditStoreButton2.UpdateInfo(secondCreditStore, this.Cancel);
	}
}
