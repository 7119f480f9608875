/*
 * Connects the store catalogue to Unity IAP. Init registers every item and starts initialization.
 * OnInitialized keeps the controller and marks each item available or not. Purchase keeps a paid
 * callback and opens the store purchase, and then ProcessPurchase or OnPurchaseFailed clears it
 * and reports to ManagerBilling. Only one callback is held, so a second Purchase before the first
 * ends replaces it. Purchase and Restore need OnInitialized to have run first, since it sets
 * controller and extensions.
 */
using System;
using UnityEngine.Purchasing;

/// <summary>
/// Listens to the app store for ManagerBilling; holds where the purchase under way was started.
/// </summary>
[Serializable]
public class BillingStoreListener : IStoreListener
{
    public Analitycs_PURCHASE_ATTRIBUTION_TYPE atributionPurchaseType;

    private IStoreController controller;
    private IExtensionProvider extensions;
    /// <summary>
    /// The paid callback of the purchase under way; it is cleared when the purchase finishes or
    /// fails.
    /// </summary>
    private DoPurchase doPurchase;

    /// <summary>
    /// Opens the app store with every item of the catalogue.
    /// </summary>
    public void Init(BillingStoreAssets storeAssets)
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (VirtualMarket item in storeAssets.items)
        {
            builder.AddProduct(item.id, item.isConsumable ? ProductType.Consumable : ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        this.extensions = extensions;
        foreach (VirtualMarket item in Singleton<ManagerBilling>.instance.storeAssets.items)
        {
            Product product = controller.products.WithID(item.id);
            // An id the store does not know gives a null product, which leaves the item
            // unavailable.
            item.isAvaliable = product != null && product.availableToPurchase;
        }
        BillingEvents.LaunchStoreInitialized();
    }

    /// <summary>
    /// Starts the purchase of the item at the app store; doPurchase is called if it is paid.
    /// </summary>
    public void Purchase(VirtualMarket item, DoPurchase doPurchase)
    {
        Logger.Log("Billing", "Purchase " + item.id + " from " + atributionPurchaseType);
        this.doPurchase = doPurchase;
        controller.InitiatePurchase(item.id);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // The callback is taken and cleared before anything runs, so one that starts a new
        // purchase keeps its own callback.
        DoPurchase paid = doPurchase;
        doPurchase = null;
        Singleton<ManagerBilling>.instance.PurchaseFinished(e.purchasedProduct.definition.id, true);
        if (paid != null)
        {
            paid();
        }
        // Complete tells the store the purchase is handled, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Logger.LogWarning("Billing", "Purchase " + product.definition.id + " failed: " + reason);
        doPurchase = null;
        Singleton<ManagerBilling>.instance.PurchaseFinished(product.definition.id, false);
    }

    public void Restore()
    {
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Logger.Log("Billing", "Restore purchases: " + result));
    }
}
