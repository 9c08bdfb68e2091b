using System.Collections.Generic;
using UnityEngine;
using PelveVia.Store;

namespace PelveVia.Player
{
    /// <summary>
    /// The player's gold, diamonds and purchases, saved with GC_PlayerData. A purchase is kept as
    /// one entry of its IAP ID or item tag, so the quantity is the number of entries.
    /// </summary>
    [System.Serializable]
    public class GC_PlayerProperty
    {
        [SerializeField]
        private int m_Gold;

        [SerializeField]
        private int m_Diamond;

        [SerializeField]
        private List<string> m_IAPPurchases = new List<string>();

        [SerializeField]
        private List<string> m_ItemPurchases = new List<string>();

        public int Diamond
        {
            get { return m_Diamond; }
        }

        public void GoldAdd(int num)
        {
            m_Gold += num;
        }

        public void DiamondAdd(int num)
        {
            m_Diamond += num;
        }

        /// <summary>
        /// Refuses, changing nothing, when the gold is short.
        /// </summary>
        public bool GoldConsume(int num)
        {
            if (m_Gold < num)
            {
                return false;
            }
            m_Gold -= num;
            return true;
        }

        /// <summary>
        /// Refuses, changing nothing, when the diamonds are short.
        /// </summary>
        public bool DiamondConsume(int num)
        {
            if (m_Diamond < num)
            {
                return false;
            }
            m_Diamond -= num;
            return true;
        }

        public int Get_IAP_PurchasedQuantity(string id)
        {
            return m_IAPPurchases.FindAll(p => p == id).Count;
        }

        public int Get_Item_PurchasedQuantity(string tag)
        {
            return m_ItemPurchases.FindAll(p => p == tag).Count;
        }

        public void IAP_Purchase(GC_IAPData goods)
        {
            m_IAPPurchases.Add(goods.ID);
            GoldAdd(goods.gold);
            DiamondAdd(goods.diamond);
        }

        public void Item_Purchase(GC_ItemData item)
        {
            m_ItemPurchases.Add(item.tag);
        }
    }
}
