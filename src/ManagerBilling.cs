using UnityEngine;

/// <summary>
/// The wallet of virtual currencies (hard currency, tickets, blueprints), and the store's front.
/// </summary>
public class ManagerBilling : Singleton<ManagerBilling>
{
    public delegate void GiveCurrencyCallBack(CurrencyType currencyType);

    /// <summary>
    /// Raised with the currency each time some is given.
    /// </summary>
    public static event GiveCurrencyCallBack OnGiveCurrency;

    public BillingStoreAssets storeAssets = new BillingStoreAssets();

    public BillingStoreListener billingStoreListener = new BillingStoreListener();

    /// <summary>
    /// Set while the credit store is open from the not-enough-currency popup.
    /// </summary>
    public bool OpenFromNeedHard { get; set; }

    public bool HasBuyAnyMarketItem
    {
        get { throw new System.NotImplementedException("economy, issue 4"); }
    }

    private string BalanceKey(CurrencyType currencyType)
    {
        return Application.bundleIdentifier + "_ManagerBilling_" + currencyType;
    }

    public int GetBalance(CurrencyType currencyType)
    {
        return Singleton<ManagerPlayerPrefs>.instance.GetInt(BalanceKey(currencyType), 0);
    }

    public void Give(Price price)
    {
        Give(price.currency, price.amount);
    }

    public void Give(CurrencyType currencyType, int amount)
    {
        int balance = GetBalance(currencyType) + amount;
        Singleton<ManagerPlayerPrefs>.instance.SetInt(BalanceKey(currencyType), balance);

        if (OnGiveCurrency != null)
        {
            OnGiveCurrency(currencyType);
        }
        BillingEvents.LaunchCurrencyBalanceChanged(currencyType);
    }

    /// <summary>
    /// Spends the price and calls doPurchase when the balance is enough; otherwise opens the
    /// not-enough-currency popup.
    /// </summary>
    public void Buy(DoPurchase doPurchase, Price price)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void Buy(DoPurchase doPurchase, Price[] prices)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public VirtualMarket GetVirtualItemById(string id)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public VirtualMarket GetVirtualItemByCreditStore(CreditStore creditStore)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public static CreditStore GetCreditTypeByPackId(string id)
    {
        throw new System.NotImplementedException("economy, issue 4");
    }

    public void RestorePurchase()
    {
        throw new System.NotImplementedException("economy, issue 4");
    }
}
