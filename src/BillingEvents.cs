/// <summary>
/// Events of the wallet and the app store, raised through the Launch methods.
/// </summary>
public static class BillingEvents
{
    public delegate void CurrencyBalanceChangedCallBack(CurrencyType currencyType);
    public static event CurrencyBalanceChangedCallBack OnCurrencyBalanceChanged;

    /// <summary>
    /// Listeners get the id of the market item whose purchase finished.
    /// </summary>
    public delegate void ItemMarketPurchaseFinishCallBack(string id);
    public static event ItemMarketPurchaseFinishCallBack OnItemMarketPurchaseFinish;

    public delegate void StoreInitializedCallBack();
    public static event StoreInitializedCallBack OnStoreInitialized;

    /// <summary>
    /// Raises OnCurrencyBalanceChanged with the currency whose balance changed; the null check
    /// makes a launch with no subscribers do nothing instead of throwing.
    /// </summary>
    public static void LaunchCurrencyBalanceChanged(CurrencyType currencyType)
    {
        if (OnCurrencyBalanceChanged != null)
        {
            OnCurrencyBalanceChanged(currencyType);
        }
    }

    public static void LaunchItemMarketPurchaseFinish(string id)
    {
        if (OnItemMarketPurchaseFinish != null)
        {
            OnItemMarketPurchaseFinish(id);
        }
    }

    /// <summary>
    /// Raises OnStoreInitialized once per call; listeners added after the call are not run for it.
    /// </summary>
    public static void LaunchStoreInitialized()
    {
        if (OnStoreInitialized != null)
        {
            OnStoreInitialized();
        }
    }
}
