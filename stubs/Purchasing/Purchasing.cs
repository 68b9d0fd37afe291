// Stand-in for Unity IAP, UnityEngine.Purchasing (an app store, not rebuilt): initialises with the products added; the store answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// FOR TESTS ONLY. The store answers unpaid: every purchase ends in OnPurchaseFailed(PaymentDeclined).
    /// Only a test's own code may set PayForTests = true; then a purchase issues a receipt of the stand-in's own
    /// (recorded here, the only receipts CrossPlatformValidator accepts) and calls ProcessPurchase.
    /// Nothing in the program (no environment variable, setting, file or date) sets it.
    /// </summary>
    public static class StoreStandIn
    {
        public static bool PayForTests = false;
        internal static readonly Dictionary<string, IPurchaseReceipt> IssuedReceipts = new Dictionary<string, IPurchaseReceipt>();

        internal static string IssueReceipt(string productId)
        {
            // This receipt is a bare token, not the JSON that Unity IAP puts in Product.receipt,
            // so only a lookup in IssuedReceipts gives its contents.
            string receipt = "standin-receipt-" + Guid.NewGuid().ToString("N");
            IssuedReceipts[receipt] = new StandInReceipt(productId, Guid.NewGuid().ToString("N"), DateTime.UtcNow);
            return receipt;
        }
    }

    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; availableToPurchase = true; }
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        readonly List<Product> list = new List<Product>();
        internal ProductCollection(IEnumerable<ProductDefinition> definitions) { foreach (ProductDefinition d in definitions) list.Add(new Product(d)); }
        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; private set; }
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        ConfigurationBuilder() { }
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers at once: OnInitialized with the builder's products, or OnInitializeFailed when there are none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            StandInStore store = new StandInStore(listener, new ProductCollection(builder.products));
            // The listener is called before Initialize returns, whereas Unity IAP calls it later
            // once the store has answered.
            listener.OnInitialized(store, store);
        }
    }

    class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }
        public StandInStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product || !product.availableToPurchase)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!StoreStandIn.PayForTests)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = StoreStandIn.IssueReceipt(product.definition.id);
            // The result is ignored and the purchase is delivered only once, whereas in Unity IAP
            // a purchase left pending is delivered again until the app completes it; this call
            // also runs before InitiatePurchase returns.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }

        /// <summary>The stand-in store holds no earlier purchases, so nothing is restored.</summary>
        public void RestoreTransactions(Action<bool> callback) { if (callback != null) callback(false); }
    }
}
