using System;
using UnityEngine;

/// <summary>
/// The wallet of virtual currencies (hard currency, tickets, blueprints), and the store's front:
/// real-money items go to the app store through billingStoreListener.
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

    [Header("Popups")]
    public GameObject pnNotifyHC;
    public GameObject pnNotifyCC;
    public GameObject pnPurchaseFinish;
    public GameObject pnPurchaseWrong;

    /// <summary>
    /// Set while the credit store is open from the not-enough-currency popup.
    /// </summary>
    public bool OpenFromNeedHard { get; set; }

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerBilling_"; }
    }

    /// <summary>
    /// True once any real-money purchase has been paid.
    /// </summary>
    public bool HasBuyAnyMarketItem
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS + "HAS_BUY", false); }
    }

    void Start()
    {
        foreach (VirtualMarket item in storeAssets.items)
        {
            item.wasGiven = Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_PLAYER_PREFS + item.id, false);
        }
        billingStoreListener.Init(storeAssets);
    }

    public int GetBalance(CurrencyType currencyType)
    {
        return Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_PLAYER_PREFS + currencyType, 0);
    }

    public void Give(Price price)
    {
        Give(price.currency, price.amount);
    }

    public void Give(CurrencyType currencyType, int amount)
    {
        Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_PLAYER_PREFS + currencyType, GetBalance(currencyType) + amount);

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
        Buy(doPurchase, new Price[] { price });
    }

    /// <summary>
    /// Spends every price and calls doPurchase when each balance is enough; otherwise spends
    /// nothing and opens the popup of the first currency short: the hard currency popup offers
    /// packs, the others send to the roulette.
    /// </summary>
    public void Buy(DoPurchase doPurchase, Price[] prices)
    {
        foreach (Price price in prices)
        {
            if (GetBalance(price.currency) < price.amount)
            {
                if (price.currency == CurrencyType.HARD_CURRENCY)
                {
                    NGUITools.AddChild(UIRootController.currentUIRoot, pnNotifyHC).GetComponent<GUIWdNotifyHC>().Init(price.amount);
                }
                else
                {
                    NGUITools.AddChild(UIRootController.currentUIRoot, pnNotifyCC);
                }
                return;
            }
        }
        foreach (Price price in prices)
        {
            Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_PLAYER_PREFS + price.currency, GetBalance(price.currency) - price.amount);
            BillingEvents.LaunchCurrencyBalanceChanged(price.currency);
        }
        doPurchase();
    }

    /// <summary>
    /// Called by billingStoreListener when the app store answers: a paid item is given (an item
    /// given once only the first time) and the purchase-finish popup tells the result.
    /// </summary>
    public void PurchaseFinished(string id, bool paid)
    {
        VirtualMarket item = GetVirtualItemById(id);
        if (paid)
        {
            if (item.wasGiven)
            {
                return;
            }
            item.Give();
            if (!item.isConsumable)
            {
                item.wasGiven = true;
                Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_PLAYER_PREFS + id, true);
            }
            Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_PLAYER_PREFS + "HAS_BUY", true);
            BillingEvents.LaunchItemMarketPurchaseFinish(id);
        }
        GameObject popup = NGUITools.AddChild(UIRootController.currentUIRoot, paid ? pnPurchaseFinish : pnPurchaseWrong);
        popup.GetComponent<GUIWdPurchaseFinishController>().Init(item, !paid);
    }

    public VirtualMarket GetVirtualItemById(string id)
    {
        return Array.Find(storeAssets.items, x => x.id == id);
    }

    public VirtualMarket GetVirtualItemByCreditStore(CreditStore creditStore)
    {
        return Array.Find(storeAssets.items, x => x.creditStore == creditStore);
    }

    public static CreditStore GetCreditTypeByPackId(string id)
    {
        VirtualMarket item = instance.GetVirtualItemById(id);
        return item != null ? item.creditStore : CreditStore.NONE;
    }

    /// <summary>
    /// Asks the app store for the items bought before; they come back as paid purchases.
    /// </summary>
    public void RestorePurchase()
    {
        billingStoreListener.Restore();
    }
}
