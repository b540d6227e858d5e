/*
 * Stand-in for Unity IAP (UnityEngine.Purchasing and .Security), not the SDK itself: the store
 * initialises with the products it is given and answers unpaid, so every purchase fails with
 * PaymentDeclined. Only test code sets Paid, to have purchases go through.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition { public string id; public string storeSpecificId; public ProductType type; }
    /// <summary>
    /// Every product gets this same fixed price, whereas a real store reports each product's own
    /// localized price.
    /// </summary>
    public class ProductMetadata { public string localizedPriceString = "$0.99"; public decimal localizedPrice = 0.99m; public string isoCurrencyCode = "USD"; }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata = new ProductMetadata();
        public bool availableToPurchase = true;
        public string transactionID;
        public string receipt;
        public bool hasReceipt { get { return receipt != null; } }
    }

    public class ProductCollection
    {
        internal List<Product> list = new List<Product>();
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
        public Product[] all { get { return list.ToArray(); } }
    }

    public class PurchaseEventArgs { public Product purchasedProduct; }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> defs = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule module, params IPurchasingModule[] more) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type) { defs.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type }); return this; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set by test code only: the store then takes payments.</summary>
        public static bool Paid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            store.products.list.AddRange(builder.defs.Select(d => new Product { definition = d }));
            // OnInitialized is called here, inside Initialize, whereas Unity IAP reports
            // initialisation later, asynchronously.
            listener.OnInitialized(store, new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            public Store(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get; } = new ProductCollection();
            public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId) ?? new Product { definition = new ProductDefinition { id = productId } }); }
            public void InitiatePurchase(Product product)
            {
                if (!Paid)
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString();
                product.receipt = "{}";
                // The result of ProcessPurchase is ignored, and ConfirmPendingPurchase does
                // nothing. In Unity IAP, a purchase left Pending is delivered again on a later
                // initialisation until it is confirmed.
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
            public void ConfirmPendingPurchase(Product product) { }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>The namespace that the game imports; receipts are not validated here.</summary>
    public class IAPSecurityException : Exception { }
}
