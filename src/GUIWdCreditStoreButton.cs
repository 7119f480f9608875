/*
 * Shows one credit-store pack as an icon, the amount it gives and its price, and buys that pack
 * when pressed. The pack comes from the inspector field or from UpdateInfo. Refresh looks the pack
 * up through ManagerBilling and fills the labels, and Buy records the purchase attribution before
 * handing the stored callback to the pack.
 */
using UnityEngine;

public class GUIWdCreditStoreButton : MonoBehaviour {

	public CreditStore creditStore;
	
	public UISprite spIcon;
	
	public UILabel lbAmount;
	
	public UILabel lbPrice;

	public bool fromRecomendedPanel;
	
	public bool isPauseWidget;
	
	private VirtualCurrencyPack pack;
	private DoPurchase doPurchase;
	
	void Start() {
		Refresh();
	}
	
	public void UpdateInfo(CreditStore creditStore, DoPurchase doPurchase) {
		
		this.creditStore = creditStore;
		
		this.doPurchase = doPurchase;
		
		this.Refresh();
	}
	
	private void Refresh() {
		
		// Pause widgets ignore any assigned pack: a roll of 0 shows MEDIUM_PACK and a roll of 1
		// shows BIG_PACK.
		if (this.isPauseWidget) {
			switch(AxesRandom.Range(0,2)) {
				
				case 0:
					this.creditStore = CreditStore.MEDIUM_PACK;
				break;
				
				case 1:
					this.creditStore = CreditStore.BIG_PACK;
				break;
			}
		}
		
		// With NONE the pack stays unset and the labels keep their current text.
		if(this.creditStore == CreditStore.NONE) {
			return;
		}

		this.pack = (VirtualCurrencyPack) Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore (this.creditStore);
		
		if(this.spIcon) {
			this.spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey(this.creditStore);
		}
		
		this.lbAmount.text = this.pack.gainPack ().amount.ToString ("N0", Singleton<GUIUtils>.instance.ci);
		this.lbPrice.text = this.pack.purchaseType.amount + " " + this.pack.purchaseType.currencyCode;
	}
	
	public void Buy() {
		
		// The attribution is set on the listener before pack.Buy, so the purchase is credited to
		// this entry point.
		if(this.fromRecomendedPanel) {
			Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.RECOMMENDED_PURCHASE;
		}
		else {
			Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.STORE;
		}
		
		this.pack.Buy (this.doPurchase);
		
		// A recommended button sits under a GUIWdNotifyHC popup, which is closed as soon as the
		// purchase has started.
		if(this.fromRecomendedPanel) {
			GetComponentInParent<GUIWdNotifyHC>().Cancel();
		}
	}
}
