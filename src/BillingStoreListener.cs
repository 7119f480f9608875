using System;

/// <summary>
/// Listens to the app store for ManagerBilling; holds where the purchase under way was started.
/// </summary>
[Serializable]
public class BillingStoreListener
{
    public Analitycs_PURCHASE_ATTRIBUTION_TYPE atributionPurchaseType;
}
