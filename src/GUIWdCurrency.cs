/*
 * Shows one currency's balance and refreshes on every balance-change event. Tickets show as
 * balance/MAX_ITEMS_SAVED with an optional fill bar. Other currencies show an N0-formatted number
 * in GUIUtils' culture. lastAmount holds the last shown balance: a drop jumps the label straight
 * to the new value, and a rise is animated by GUIUtils over one second.
 */
using UnityEngine;

public class GUIWdCurrency : MonoBehaviour {
	public CurrencyType currencyType;
	
	[Header ("GUI References")]
	public UILabel lbAmount;
	public UISprite spFill;
	public GUIAudioClip guiAudioClip;
	
	/// <summary>
	/// Only non-ticket currencies read or update this value.
	/// </summary>
	private int lastAmount;
	
	void OnEnable() {
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		if (currencyType == CurrencyType.TICKET_CURRENCY) {
			UpdateTickets();
		} else {
			lastAmount =  Singleton<ManagerBilling>.instance.GetBalance(currencyType);
			lbAmount.text = lastAmount.ToString("N0", Singleton<GUIUtils>.instance.ci);
		}
	}

	void OnDisable() {
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	// Updates the currency GUI with some animations
	public void UpdateGUI() {
		if (currencyType == CurrencyType.TICKET_CURRENCY) {
			UpdateTickets();
		} else {
			// With lastAmount 100 and a balance of 80, the label is set to 80 directly. With a
			// balance of 150, ChangeCurrencyEffect animates from 100 by 50.
			if (lastAmount > Singleton<ManagerBilling>.instance.GetBalance(currencyType)) {
					lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType).ToString("N0", Singleton<GUIUtils>.instance.ci);;
			} else {
				Singleton<GUIUtils>.instance.ChangeCurrencyEffect(lbAmount, lastAmount, Singleton<ManagerBilling>.instance.GetBalance(currencyType)-lastAmount, string.Empty, string.Empty, 1f);
			}
			lastAmount = Singleton<ManagerBilling>.instance.GetBalance(currencyType);
		}
	}

	void OnCurrencyBalanceChanged (CurrencyType currencyType) {
		// Sound plays only in the hard currency's widget, for a change that did not lower the
		// balance; each change event still refreshes the widget, whichever currency changed.
		if (currencyType == CurrencyType.HARD_CURRENCY && this.currencyType == currencyType && lastAmount <= Singleton<ManagerBilling>.instance.GetBalance(currencyType) && guiAudioClip != GUIAudioClip.NONE) {
			Singleton<GUIAudioController>.instance.PlayAudioClip (guiAudioClip);
		}
		UpdateGUI ();
	}

	private void UpdateTickets () {
		
		lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType) + "/" + Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;

		if(spFill){
			// With 3 tickets and MAX_ITEMS_SAVED of 5, the fill is 0.6. The float casts avoid
			// integer division, which would give 0.
			spFill.fillAmount = (float)Singleton<ManagerBilling>.instance.GetBalance(currencyType)/(float)Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
		}
	}
}
