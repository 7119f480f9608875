// Stand-in for Unity IAP (UnityEngine.Purchasing), the game's way to the app store: nothing is sold here. Initialize answers at once with the products added; a purchase answers unpaid (OnPurchaseFailed) unless a test's own call to AppStore.SetPaid named that product; restoring hands back through ProcessPurchase the products the player owns (bought paid, or named by AppStore.SetOwned).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class ProductDefinition
    {
        public readonly string id;
        public readonly ProductType type;

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    public class Product
    {
        public readonly ProductDefinition definition;
        /// <summary>
        /// Always true in this stub; in Unity IAP it depends on what the store reports for the
        /// product.
        /// </summary>
        public bool availableToPurchase => true;

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }
    }

    public class ProductCollection
    {
        internal readonly List<Product> products = new List<Product>();

        public Product[] all => products.ToArray();

        public Product WithID(string id) => products.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public readonly Product purchasedProduct;

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension
    {
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    /// <summary>Restoring purchases, as the App Store asks for it (Google Play restores on its own).</summary>
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        /// <summary>
        /// The module is ignored here; Unity IAP uses it to choose the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Debug.Log("[AppStore] initialized with " + builder.products.Count + " products");
            AppStore store = new AppStore(listener);
            foreach (ProductDefinition definition in builder.products)
            {
                store.products.products.Add(new Product(definition));
            }
            // Called at once, before Initialize returns; in Unity IAP initialization finishes
            // later and may fail through OnInitializeFailed.
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>The app store behind Unity IAP: unpaid unless a test says otherwise.</summary>
    public class AppStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static readonly HashSet<string> paid = new HashSet<string>();
        static readonly HashSet<string> owned = new HashSet<string>();

        /// <summary>Every product whose purchase was started, in order.</summary>
        public static readonly List<string> Purchases = new List<string>();

        readonly IStoreListener listener;

        static AppStore()
        {
            Engine.OnReset += ResetState;
        }

        static void ResetState()
        {
            paid.Clear();
            owned.Clear();
            Purchases.Clear();
        }

        internal AppStore(IStoreListener listener)
        {
            this.listener = listener;
        }

        /// <summary>Test setting: purchases of this product are paid.</summary>
        public static void SetPaid(string productId) => paid.Add(productId);

        /// <summary>Test setting: the player owns this product, so restoring hands it back.</summary>
        public static void SetOwned(string productId) => owned.Add(productId);

        public ProductCollection products { get; } = new ProductCollection();

        /// <summary>
        /// The listener is answered before this returns; in Unity IAP the answer comes later.
        /// </summary>
        public void InitiatePurchase(string productId)
        {
            Purchases.Add(productId);
            Product product = products.WithID(productId);
            if (!paid.Contains(productId))
            {
                Debug.Log("[AppStore] purchase of " + productId + " not paid");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            Debug.Log("[AppStore] purchase of " + productId + " paid");
            if (product.definition.type == ProductType.NonConsumable)
            {
                owned.Add(productId);
            }
            // The returned result is ignored here; in Unity IAP, Pending keeps the transaction
            // open until ConfirmPendingPurchase.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[AppStore] restore: " + owned.Count + " owned");
            foreach (Product product in products.products)
            {
                if (owned.Contains(product.definition.id))
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
            // Always reports success; in Unity IAP a failed restore passes false.
            callback(true);
        }
    }
}
