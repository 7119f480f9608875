/// <summary>
/// An item of the store: what it gives (gain) and its real-money price (purchaseType).
/// </summary>
public class VirtualMarket
{
    public string id;
    public CreditStore creditStore;
    public BillingGain gain;
    public PurchaseType purchaseType;
    public bool isAvaliable;
    public bool wasGiven;

    public VirtualMarket(string id, CreditStore creditStore, BillingGain gain, double price)
    {
        this.id = id;
        this.creditStore = creditStore;
        this.gain = gain;
        purchaseType = new PurchaseType(price, "EUR");
    }

    /// <summary>
    /// False for items that are given once and then kept (offers and bundles).
    /// </summary>
    public virtual bool isConsumable
    {
        get { return true; }
    }

    /// <summary>
    /// Starts the purchase at the app store; doPurchase is called once it is paid.
    /// </summary>
    public void Buy(DoPurchase doPurchase)
    {
        Singleton<ManagerBilling>.instance.billingStoreListener.Purchase(this, doPurchase);
    }

    public virtual void Give()
    {
        gain.Give();
    }
}
