// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that is not available here.
// It answers unpaid: every purchase fails with PaymentDeclined, unless a test's own call to
// UnityPurchasing.PayForTests(true) lets it pay; only then ProcessPurchase runs with a receipt.
// It sells the three battery packs of stubs/GameServer/catalog.json at its own prices; no other product is available.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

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
        void InitiatePurchase(Product product, string payload);
    }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, string store) => ids[store] = id;
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ids.GetEnumerator();
    }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() => instance;
        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        /// <summary>
        /// The module is ignored here, while Unity configures the builder from the given module.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            var ids = storeIDs.ToDictionary(p => p.Key, p => p.Value);
            // Always takes the GooglePlay ID, or else the product id, where Unity uses the ID of
            // the store in use.
            products.Add(new ProductDefinition(id, ids.TryGetValue(GooglePlay.Name, out var own) ? own : id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        static bool pays;

        /// <summary>The store's own price of each product that it sells (what the store console lists); no other product is available.</summary>
        static readonly Dictionary<string, string> Prices = new Dictionary<string, string>
        {
            { "catlight.autobattery5", "¥120" }, { "catlight.autobattery20", "¥360" }, { "catlight.autobattery50", "¥720" },
        };

        /// <summary>Tests only: lets the next purchases be paid, so that ProcessPurchase runs with a receipt.</summary>
        public static void PayForTests(bool pay) => pays = pay;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            var store = new Store(listener);
            foreach (var d in builder.products)
                store.products.all.Add(new Product
                {
                    definition = d,
                    availableToPurchase = Prices.TryGetValue(d.storeSpecificId, out var price),
                    metadata = new ProductMetadata { localizedPriceString = price },
                });
            // Calls back before Initialize returns; Unity reports initialization later,
            // asynchronously.
            listener.OnInitialized(store, store);
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;
            public Store(IStoreListener listener) { this.listener = listener; }
            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product, string payload)
            {
                // Products with availableToPurchase false are not rejected, unlike Unity, which
                // fails them with ProductUnavailable. Callbacks also run before InitiatePurchase
                // returns.
                if (!pays) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"" + payload + "\"}";
                // The returned Complete or Pending is ignored, where Unity keeps a Pending
                // purchase open until ConfirmPendingPurchase.
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            /// <summary>
            /// Always reports failure at once, where Unity on Apple asks the App Store to restore.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }
    }
}
