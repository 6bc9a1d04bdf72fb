// Stand-in for Unity IAP (namespace UnityEngine.Purchasing). No store is reached and nothing is ever
// paid: the store initialises with the products the game configures, priced in US dollars as the
// product table (StreamingAssets/shopProduct.json) prices them, every purchase fails with
// PaymentDeclined, and restoring finds nothing. Answers arrive on a later frame of the engine
// stand-in's loop, as a store's answers come later: the products after a store's product request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum AppStore { NotSpecified, GooglePlay }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined }

    public enum PurchaseProcessingResult { Complete, Pending }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }
    public static class AmazonApps { public const string Name = "AmazonApps"; }
    public static class MacAppStore { public const string Name = "MacAppStore"; }

    /// <summary>A product's id in each store: { "id", storeName } pairs.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly Dictionary<string, string> storeToId = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) storeToId[store] = id;
        }

        internal string ForStore(string store)
        {
            string id;
            return storeToId.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return storeToId.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    /// <summary>The product's identifier as its title, and its price when the store has one.</summary>
    public class ProductMetadata
    {
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
        public string isoCurrencyCode { get; private set; }
        public decimal localizedPrice { get; private set; }
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string title, decimal? price)
        {
            localizedTitle = title;
            localizedDescription = string.Empty;
            isoCurrencyCode = price.HasValue ? "USD" : string.Empty;
            localizedPrice = price ?? 0m;
            localizedPriceString = price.HasValue ? "$ " + price.Value.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition, decimal? price)
        {
            this.definition = definition;
            // In Unity IAP the metadata carries the store's own title, description and local
            // currency. Here the title is the store-specific id, the description is empty and a
            // price can only be in US dollars.
            metadata = new ProductMetadata(definition.storeSpecificId, price);
            // Every product can be bought here, where Unity IAP marks only what the store offers.
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        readonly List<Product> products;

        internal ProductCollection(List<Product> products)
        {
            this.products = products;
        }

        public Product[] all { get { return products.ToArray(); } }

        public Product WithStoreSpecificID(string id)
        {
            return products.Find(p => p.definition.storeSpecificId == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
        Dictionary<string, string> GetIntroductoryPriceDictionary();
        void SetApplicationUsername(string applicationUsername);
    }

    public interface IGooglePlayStoreExtensions : IStoreExtension { }

    public class StandardPurchasingModule
    {
        static StandardPurchasingModule instance;

        public AppStore appStore { get; private set; }

        StandardPurchasingModule()
        {
            // Every platform but Android gets NotSpecified here, where Unity IAP names the
            // device's store, such as AppleAppStore on iOS. AddProduct then falls back to the
            // Apple id on all of them.
            appStore = Application.platform == RuntimePlatform.Android ? AppStore.GooglePlay : AppStore.NotSpecified;
        }

        public static StandardPurchasingModule Instance()
        {
            if (instance == null) instance = new StandardPurchasingModule();
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal readonly StandardPurchasingModule module;

        ConfigurationBuilder(StandardPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder(module);
        }

        /// <summary>The store id is the one given for the module's store, else the product id.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeName = module.appStore == AppStore.GooglePlay ? GooglePlay.Name : AppleAppStore.Name;
            string storeSpecificId = storeIDs != null ? storeIDs.ForStore(storeName) : null;
            products.Add(new ProductDefinition(id, storeSpecificId ?? id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Seconds a store takes to answer the product request, in the engine's real time.</summary>
        const float ProductRequestSeconds = 1f;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StandInStore store = new StandInStore(listener, builder.products);
            float due = Time.realtimeSinceStartup + ProductRequestSeconds;
            Action answer = null;
            answer = () =>
            {
                if (Time.realtimeSinceStartup < due) EngineHost.Later(answer);
                else if (builder.products.Count == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            };
            EngineHost.Later(answer);
        }
    }

    /// <summary>The store: knows the configured products and never takes a payment.</summary>
    class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions
    {
        readonly IStoreListener listener;
        readonly ProductCollection collection;

        internal StandInStore(IStoreListener listener, List<ProductDefinition> definitions)
        {
            this.listener = listener;
            Dictionary<string, decimal> prices = Prices();
            collection = new ProductCollection(definitions.ConvertAll(d =>
            {
                decimal price;
                return new Product(d, prices.TryGetValue(d.storeSpecificId, out price) ? price : (decimal?)null);
            }));
        }

        /// <summary>The price of each store id ("productIdentifier") in the product table.</summary>
        static Dictionary<string, decimal> Prices()
        {
            Dictionary<string, decimal> prices = new Dictionary<string, decimal>();
            string path = Path.Combine(Application.streamingAssetsPath, "shopProduct.json");
            if (!File.Exists(path)) return prices;
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty row in document.RootElement.GetProperty("config").EnumerateObject())
                {
                    JsonElement id, price;
                    if (row.Value.TryGetProperty("productIdentifier", out id) && row.Value.TryGetProperty("price", out price))
                        prices[id.GetString()] = price.GetDecimal();
                }
            }
            return prices;
        }

        public ProductCollection products { get { return collection; } }

        public void InitiatePurchase(Product product)
        {
            EngineHost.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (product == null) return;
            product.receipt = null;
            product.transactionID = null;
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            // Nothing was ever bought, so the restore ends at once with nothing to hand back.
            EngineHost.Later(() => callback(true));
        }

        /// <summary>
        /// The callback is dropped and never called. On Apple devices, Unity IAP calls it when an
        /// Ask to Buy purchase is deferred.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }

        public Dictionary<string, string> GetIntroductoryPriceDictionary()
        {
            // Always empty here. Unity IAP fills it with the introductory price data Apple reports
            // for each product.
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Ignored here. Unity IAP hands the name to Apple with each purchase.
        /// </summary>
        public void SetApplicationUsername(string applicationUsername) { }
    }
}
