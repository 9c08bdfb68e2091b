using UnityEngine;
using PelveVia.Store;

namespace PelveVia.Player
{
    /// <summary>
    /// The player's gold, diamonds and purchases, saved with GC_PlayerData.
    /// </summary>
    [System.Serializable]
    public class GC_PlayerProperty
    {
        [SerializeField]
        private int m_Gold;

        [SerializeField]
        private int m_Diamond;

        public int Diamond
        {
            get { return m_Diamond; }
        }

        public void GoldAdd(int num)
        {
        }

        public void DiamondAdd(int num)
        {
        }

        public bool GoldConsume(int num)
        {
            return false;
        }

        public bool DiamondConsume(int num)
        {
            return false;
        }

        public int Get_IAP_PurchasedQuantity(string id)
        {
            return 0;
        }

        public int Get_Item_PurchasedQuantity(string tag)
        {
            return 0;
        }

        public void IPA_Purchase(GC_IAPData goods)
        {
        }

        public void Item_Purchase(GC_ItemData item)
        {
        }
    }
}
