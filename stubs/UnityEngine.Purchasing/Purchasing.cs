// Stand-in for Unity IAP (no Unity and no store runs here): the billing stand-in initialises with the builder's products and answers every purchase unpaid, on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum FakeStoreUIMode { Default, StandardUser, DeveloperUser }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        public static StandardPurchasingModule Instance() { return s_Instance; }

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    /// <summary>A product's id in each store: Add(id, stores...).</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_Ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) m_Ids[store] = id;
        }

        internal string For(string store)
        {
            string id;
            return m_Ids.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_Ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        /// <summary>
        /// The module is ignored, so useFakeStoreUIMode changes nothing here; in Unity the module
        /// decides which store and which fake-store UI are used.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            string storeId = storeIDs == null ? null : storeIDs.For(StandInBilling.Store);
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, storeId ?? id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description)
        {
            localizedPriceString = priceString;
            localizedTitle = title;
            localizedDescription = description;
        }

        public string localizedPriceString { get; private set; }
        public string localizedTitle { get; private set; }
        public string localizedDescription { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public bool availableToPurchase { get; internal set; }
        /// <summary>Null until a purchase of it has been paid.</summary>
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly Product[] m_Products;

        internal ProductCollection(Product[] products) { m_Products = products; }

        public Product[] all { get { return m_Products; } }

        public Product WithID(string id)
        {
            foreach (Product p in m_Products) if (p.definition.id == id) return p;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers the listener on a later frame: OnInitialized with the builder's products, or OnInitializeFailed when it has none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (listener == null) throw new ArgumentNullException("listener");
            if (builder == null) throw new ArgumentNullException("builder");
            ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
            List<Product> products = new List<Product>();
            foreach (ProductDefinition d in builder.products)
            {
                // The title is the product id, the description is left blank and the price comes
                // only from the local catalog, whereas Unity fills this metadata from the store's
                // answer.
                string price = "";
                foreach (ProductCatalogItem item in catalog.allProducts) if (item.id == d.id) price = item.price ?? "";
                products.Add(new Product(d, new ProductMetadata(price, d.id, "")));
            }
            if (products.Count == 0)
            {
                Engine.Later(() => listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable));
                return;
            }
            StandInStore store = new StandInStore(listener, products.ToArray());
            Engine.Later(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The billing stand-in: every purchase is answered unpaid, unless a test approved it.</summary>
    internal sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private readonly IStoreListener m_Listener;
        private bool m_Purchasing;

        public StandInStore(IStoreListener listener, Product[] products)
        {
            m_Listener = listener;
            this.products = new ProductCollection(products);
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null)
            {
                Product unknown = new Product(new ProductDefinition(productId, productId, ProductType.Consumable), new ProductMetadata("", productId, ""));
                unknown.availableToPurchase = false;
                Engine.Later(() => m_Listener.OnPurchaseFailed(unknown, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            InitiatePurchase(product);
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null) throw new ArgumentNullException("product");
            if (m_Purchasing)
            {
                Engine.Later(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending));
                return;
            }
            if (products.WithID(product.definition.id) != product || !product.availableToPurchase)
            {
                Engine.Later(() => m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable));
                return;
            }
            m_Purchasing = true;
            // Without an approval from StandInBilling the purchase fails with PaymentDeclined and
            // no dialog appears, unlike a real store, which asks the user.
            bool paid = StandInBilling.TakeApproval();
            Engine.Later(() =>
            {
                m_Purchasing = false;
                if (!paid)
                {
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = JsonUtility.ToJson(new StandInReceipt { Store = StandInBilling.Store, TransactionID = product.transactionID, Payload = product.definition.storeSpecificId });
                // The returned PurchaseProcessingResult is ignored, so Pending acts like Complete;
                // Unity keeps a pending purchase and delivers it again until
                // ConfirmPendingPurchase.
                m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T ? (T)(object)this : default(T);
        }

        /// <summary>No purchase was ever paid to this store, so there is nothing to restore; the restore itself succeeds.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            if (callback != null) Engine.Later(() => callback(true));
        }
    }

    [Serializable]
    internal class StandInReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }

    /// <summary>TEST-ONLY hook of the billing stand-in. Nothing in the game calls it.</summary>
    public static class StandInBilling
    {
        /// <summary>The store this Android build buys from; a product's storeSpecificId is its id there.</summary>
        internal const string Store = "GooglePlay";

        private static int s_Approved;

        /// <summary>Test-only: the next purchase is paid (ProcessPurchase with a receipt and transactionID) instead of declined.</summary>
        public static void ApproveNextPurchase()
        {
            Interlocked.Exchange(ref s_Approved, 1);
        }

        internal static bool TakeApproval()
        {
            return Interlocked.Exchange(ref s_Approved, 0) == 1;
        }
    }
}
