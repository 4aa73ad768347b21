// Stand-in for Unity IAP (billing, not rebuilt): the builder's products, purchases answered unpaid unless a test approves one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension {
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing {
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    // Host-facing: only a test sets this; the next InitiatePurchase is then paid (ProcessPurchase) instead of failing.
    public static class Billing {
        public static bool ApproveNextPurchase;
    }

    public interface IStoreExtension { }
    public interface IStoreConfiguration { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>> {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids.Add(new KeyValuePair<string, string>(s, id)); }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition {
        public string id { get; private set; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product {
        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true in this stub, unlike Unity IAP, where the store's product data decides it.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection {
        readonly List<Product> all;
        internal ProductCollection(List<Product> all) { this.all = all; }
        public Product WithID(string id) { return all.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule : IPurchasingModule {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder {
        internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The product type and store IDs are dropped and only the id is kept, whereas Unity IAP
        /// registers the type and per-store IDs with the store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) { definitions.Add(new ProductDefinition(id)); return this; }
        public T Configure<T>() where T : IStoreConfiguration { return new LocalStore(null, null) is T t ? t : default(T); }
    }

    public static class UnityPurchasing {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            var store = new LocalStore(listener, builder.definitions.ConvertAll(d => new Product(d)));
            // The listener gets OnInitialized before Initialize returns and never gets
            // OnInitializeFailed, unlike Unity IAP, whose initialisation answers later through the
            // store.
            listener.OnInitialized(store, store);
        }
    }

    class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayConfiguration {
        readonly IStoreListener listener;
        public ProductCollection products { get; private set; }
        public LocalStore(IStoreListener listener, List<Product> all) { this.listener = listener; products = new ProductCollection(all); }
        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }
        public void RestoreTransactions(Action<bool> callback) { callback(false); }
        public void SetPublicKey(string key) { }
        public void InitiatePurchase(Product product) {
            EngineHost.Print("Billing: purchase " + product.definition.id);
            if (!Billing.ApproveNextPurchase) { listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled); return; }
            Billing.ApproveNextPurchase = false;
            // An unsigned Google Play receipt: no key is made, so a validator refuses it.
            string json = "{\"productId\":\"" + product.definition.id + "\",\"purchaseState\":0}";
            string payload = "{\"json\":" + Quote(json) + ",\"signature\":\"\"}";
            product.receipt = "{\"Store\":\"GooglePlay\",\"TransactionID\":\"local\",\"Payload\":" + Quote(payload) + "}";
            // The value ProcessPurchase returns is dropped, so Pending changes nothing here,
            // unlike Unity IAP, which holds such a purchase until ConfirmPendingPurchase.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }
        static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }
    }
}
