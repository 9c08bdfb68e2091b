// Stand-in for Unity IAP's product catalog (no Unity and no store runs here): read from Application.dataPath/Resources/IAPProductCatalog.json.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    [Serializable]
    public class StoreID
    {
        public string store = "";
        public string id = "";

        public StoreID() { }
        public StoreID(string store, string id) { this.store = store; this.id = id; }
    }

    [Serializable]
    public class ProductCatalogItem
    {
        public string id = "";
        public ProductType type;
        public List<StoreID> storeIDs = new List<StoreID>();
        /// <summary>Optional display price; none gives "".</summary>
        public string price = "";

        public ICollection<StoreID> allStoreIDs { get { return storeIDs; } }
    }

    /// <summary>{"products":[{"id":"...","type":0|1|2,"storeIDs":[{"store":"GooglePlay","id":"..."}]}]}</summary>
    [Serializable]
    public class ProductCatalog
    {
        public List<ProductCatalogItem> products = new List<ProductCatalogItem>();

        public ICollection<ProductCatalogItem> allProducts { get { return products; } }

        /// <summary>
        /// Unity loads its default catalog as a text asset through Resources; this stub reads the
        /// file at this path straight from disk.
        /// </summary>
        public static string DefaultPath { get { return Application.dataPath + "/Resources/IAPProductCatalog.json"; } }

        /// <summary>A missing file gives an empty catalog.</summary>
        public static ProductCatalog LoadDefaultCatalog()
        {
            string path = DefaultPath;
            ProductCatalog catalog = File.Exists(path) ? JsonUtility.FromJson<ProductCatalog>(File.ReadAllText(path)) : null;
            if (catalog == null) catalog = new ProductCatalog();
            if (catalog.products == null) catalog.products = new List<ProductCatalogItem>();
            catalog.products.RemoveAll(p => p == null);
            foreach (ProductCatalogItem p in catalog.products)
            {
                if (p.storeIDs == null) p.storeIDs = new List<StoreID>();
            }
            return catalog;
        }
    }
}
