/*
 * Shows one currency's balance in a label, refreshing on enable and whenever the billing manager
 * reports currency given for that same type.
 */
using UnityEngine;

public class GUIComponentInventoryEntry : MonoBehaviour
{
	public CurrencyType currencyType;
	
	[Header("GUI References")]
	public UILabel lbCurrencyAmount;
	
	void OnEnable()
	{
		// Subscribe on enable and unsubscribe on disable so a hidden entry never receives events.
		ManagerBilling.OnGiveCurrency += OnGiveCurrency;
		UpdateEntry();
	}
	
	void OnDisable()
	{
		ManagerBilling.OnGiveCurrency -= OnGiveCurrency;
	}
	
	public void UpdateEntry()
	{
		lbCurrencyAmount.text = ManagerBilling.instance.GetBalance(currencyType).ToString();
	}
	
	void OnGiveCurrency(CurrencyType currencyType)
	{
		if(currencyType == this.currencyType)
			UpdateEntry();
	}
}
