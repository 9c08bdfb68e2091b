/*
 * Lays out one purchase item per entry of GC.Config.simpleIPAStoreData in a horizontal row centred
 * on the container. Each item's buy and restore buttons are wired to the IAPManager on this same
 * object.
 */
using UnityEngine;
using PelveVia.UI;

namespace PelveVia.Store
{
    /// <summary>
    /// The in-app purchase store form: one list item per entry in GC.Config.simpleIPAStoreData, bought through its IAPManager.
    /// </summary>
    public class GC_UISimpleIAPStore : GC_UIForm
    {
        public const string TAG = "UI/Store/UI Simple IAP Store";

        public GC_UISimpleIAPStoreLi liPrefab;
        public RectTransform container;

        private void Start()
        {
            IAPManager iap = GetComponent<IAPManager>();
            int rowWidth = 400;
            var len = GC.Config.simpleIPAStoreData.Length;
            for (int i = 0; i < len; i++)
            {
                GC_UISimpleIAPStoreLi li = Instantiate(liPrefab);
                li.T.SetParent(container, false);
                // Items are 400 apart and centred on x = 0: with three items, i = 0, 1, 2 gives x
                // = -400, 0, 400.
                li.RT.anchoredPosition = new Vector2(i * rowWidth - (len - 1) / 2f * rowWidth, 0);
                li.IAPData = GC.Config.simpleIPAStoreData[i];
                li.IAPBtn.GetComponent<GC_UIButton>().ClickListener += e => iap.BuyProduct(li);
                li.restoreBtn.GetComponent<GC_UIButton>().ClickListener += e => iap.OnRestore(li);
            }
        }
    }
}
