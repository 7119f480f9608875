using System;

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

    /// <summary>
    /// Starts the purchase at the app store; doPurchase is called once it is paid.
    /// </summary>
    public void Buy(DoPurchase doPurchase)
    {
        throw new NotImplementedException("economy, issue 4");
    }
}
