/*
 * Unity IAP store behind the simple IAP store window. Start registers every product from the
 * default catalog and starts UnityPurchasing, and OnInitialized stores the controller and
 * extensions that BuyProduct and OnRestore need. A buy or restore call records the row it came
 * from in m_ActiveLi and shows a loading overlay. The store then answers through ProcessPurchase,
 * which grants the item through GC.Player.IAP_Purchase and refreshes the row and diamond count, or
 * through OnPurchaseFailed, which shows a tip for the reason. Both paths close the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using PelveVia.UI;

namespace PelveVia.Store
{
    public class IAPManager : MonoBehaviour, IStoreListener 
    {
        /// <summary>
        /// Shows the player's diamond count, set in Start and again after each processed purchase.
        /// </summary>
        public Text diamondText;

        /// <summary>
        /// This and m_StoreExtensionProvider are set only in OnInitialized. Until then
        /// IsInitialized is false, and buy or restore requests are only logged.
        /// </summary>
        private IStoreController m_StoreController;          // The Unity Purchasing system.
        private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

        private bool m_Restore;
        /// <summary>
        /// Row of the pending purchase or restore. ProcessPurchase fills it by product id when it
        /// is null.
        /// </summary>
        private GC_UISimpleIAPStoreLi m_ActiveLi;

        public GC_UISimpleIAPStoreLi ActiveLi { get { return m_ActiveLi; } set { m_ActiveLi = value; } }

        void Start()
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
            // The label shows the stored count at once, before the store finishes initializing.
            diamondText.text = GC.Player.Data.PlayerProperty.Diamond.ToString();
        }

        private bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        private void InitializePurchasing() 
        {
            // 初始化完成
            if (IsInitialized())
            {
                Debug.Log("InitializePurchasing 初始化失败");
                return;
            }

            // Create a builder, first passing in a suite of Unity provided stores.
            var module = StandardPurchasingModule.Instance();
            // StandardUser only affects Unity's fake store, which is used outside real app stores.
            module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
            var builder = ConfigurationBuilder.Instance(module);

            // 添加付费项目
            ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
            string log = "----- InitializePurchasing Begin -----\n";
            log += "catalog.allProducts.Count: " + catalog.allProducts.Count + "\n";
            foreach (var product in catalog.allProducts)
            {
                // Products with store-specific IDs register each store's ID, and the rest use the
                // catalog id for every store.
                if (product.allStoreIDs.Count > 0)
                {
                    log += "product:" + product.id + "\n";
                    var ids = new IDs();
                    foreach (var storeID in product.allStoreIDs)
                    {
                        ids.Add(storeID.id, storeID.store);
                        log += "stordId:" + storeID.id + ", " + storeID.store + "\n";
                    }
                    builder.AddProduct(product.id, product.type, ids);
                }
                else
                {
                    builder.AddProduct(product.id, product.type);
                    log += "product.id: " + product.id + "\tproduct.type: " + product.type + "\n";
                }
            }
            log += "----- InitializePurchasing End -----\n";
            GC.Trace.Log(log);

            // 初始化付费模块
            UnityPurchasing.Initialize(this, builder);
        }

        public void OnRestore(GC_UISimpleIAPStoreLi li)
        {
            string log = "----- OnRestore Begin -----\n";
            m_ActiveLi = li;

            //如果我们运行在iOS平台，调用 RestorePurchases()
            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            {
                log += "Restore In Editor!\n";
            }
            else
            {
                m_Restore = true;
                // 初始化完成
                if (IsInitialized() == false)
                {
                    log += "OnRestore 初始化失败\n";
                    return;
                }

                // Only Apple platforms restore here. Restored items reach ProcessPurchase, and
                // HandleRestored only logs the overall result.
                if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.OSXPlayer)
                {
                    Debug.Log("RestorePurchases started ...");

                    var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

                    apple.RestoreTransactions(HandleRestored);
                    UI.GC_UILoading.Loading();
                }
                else
                {
                    log += "ERROR: Not supported on this platform. Current = " + Application.platform + "\n";
                }
            }

            log += "----- OnRestore End -----\n";
            GC.Trace.Log(log);
        }

        // 处理完回复请求的后台任务
        private void HandleRestored(bool result)
        {
            m_Restore = false;
            if (result)
            {
                GC.Trace.Log("Restore success!!!");
            }
            else
            {
                GC.Trace.Log("Restore Failed!!!");
            }
        }

        public void BuyProduct(GC_UISimpleIAPStoreLi li) 
        {
            m_ActiveLi = li;
            string log = "----- BuyProduct Begin -----\n";

            // 初始化完成?
            if (IsInitialized())
            {
                // IAPData.ID must equal a product id registered from the catalog; otherwise the
                // lookup returns null and nothing is bought.
                Product product = m_StoreController.products.WithID(ActiveLi.IAPData.ID);

                if (product != null && product.availableToPurchase)
                {
                    log += string.Format("Purchasing product asychronously: '{0}'", product.definition.id) + "\n";
                    // The purchase completes asynchronously, and the overlay shown next is closed
                    // in ProcessPurchase or OnPurchaseFailed.
                    m_StoreController.InitiatePurchase(product);
                    UI.GC_UILoading.Loading();
                }
                else
                {
                    log += "ERROR: Not purchasing product, either is not found or is not available for purchase\n";
                }
            }
            else
            {
                log += "BuyProduct 初始化失败\n";
            }

            log += "----- BuyProduct End -----\n";
            GC.Trace.Log(log);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            GC.Trace.Log("OnInitialized Success!!!");

            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;

            // The close button is enabled only once initialization has an outcome, either success
            // here or failure below. GetComponent expects a GC_UISimpleIAPStore on this object.
            transform.GetComponent<GC_UISimpleIAPStore>().Window.ActiveCloseBtn = true;
        }

        /// <summary>
        /// Shows a tip and enables the close button, so the window can still be left when the store
        /// is unavailable.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            UI.GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.initFailed"), 2.0f, TipsStyle.Error, TipsPos.Bottom);
            transform.GetComponent<GC_UISimpleIAPStore>().Window.ActiveCloseBtn = true;
            GC.Trace.Log("OnInitializeFailed error: " + error);
            // Other failure reasons get only the tip and the trace above.
            switch (error)
            {
                case InitializationFailureReason.AppNotKnown:
                    Debug.LogError("应用是否已在相关发布者控制台上正确上传？");
                    break;
                case InitializationFailureReason.PurchasingUnavailable:
                    Debug.LogError("询问用户是否在设备设置中禁用了支付！");
                    break;
                case InitializationFailureReason.NoProductsAvailable:
                    Debug.LogError("开发者配置错误，检查产品元数据！");
                    break;
            }
        }

        /// <summary>
        /// The trace includes the receipt and transaction id of every processed purchase.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            string log = "";
            log += "----- ProcessPurchase Success Begin -----\n";
            log += "价格 localizedPriceString: " + e.purchasedProduct.metadata.localizedPriceString + "\n";
            log += "商品标题 localizedTitle: " + e.purchasedProduct.metadata.localizedTitle + "\n";
            log += "商品说明 localizedDescription: " + e.purchasedProduct.metadata.localizedDescription + "\n";
            log += "交易号 storeSpecificId: " + e.purchasedProduct.definition.storeSpecificId + "\n";
            log += "回执单 receipt: " + e.purchasedProduct.receipt + "\n";
            log += "商品的id号 transactionID: " + e.purchasedProduct.transactionID + "\n";
            log += "----- ProcessPurchase Success End -----\n";
            GC.Trace.Log(log);

            // A purchase delivered without a row from this session, such as one the store replays
            // at startup, is matched by product id to a row under the "Container" child.
            if(ActiveLi == null)
            {
                // Container
                var container = transform.Find("Container");

                for(int i = 0; i < container.childCount; i++)
                {
                    // Li
                    var li = container.GetChild(i).GetComponent<GC_UISimpleIAPStoreLi>();

                    if(e.purchasedProduct.definition.id == li.IAPData.ID)
                    {
                        ActiveLi = li;
                        break;
                    }
                }
            }

            string tips = GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.paySuccess");

            // A NoADS purchase the player already owns gets the restore wording, with the product
            // id in brackets.
            if(GC.Player.Data.IsNoADS && e.purchasedProduct.definition.id == "NoADS") {
                tips = "[ " + e.purchasedProduct.definition.id + " ]" + GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.restoreSuccess");
            }
            // The item is granted before the row and diamond label refresh, so both show the new
            // state.
            GC.Player.IAP_Purchase(ActiveLi.IAPData);
            //购买成功
            ActiveLi.Refresh();
            diamondText.text = GC.Player.Data.PlayerProperty.Diamond.ToString();
            UI.GC_UILoading.LoadingFinish();
            UI.GC_UITips.Tips(tips, 3.0f, TipsStyle.Success, TipsPos.Bottom);
            // Complete tells Unity IAP the purchase has been delivered, so the store does not
            // resend it.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            GC.Trace.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
                product.definition.storeSpecificId, failureReason));
            // Cancellation, a pending purchase and a declined payment each get their own tip, and
            // every other reason gets the generic one.
            if(failureReason == PurchaseFailureReason.UserCancelled)
            {
                UI.GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.userCancelled"), 2.0f, TipsStyle.Error, TipsPos.Bottom);
            }else if(failureReason == PurchaseFailureReason.ExistingPurchasePending){
                UI.GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.existingPurchasePending"), 2.0f, TipsStyle.Error, TipsPos.Bottom);
            }else if(failureReason == PurchaseFailureReason.PaymentDeclined){
                UI.GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.paymentDeclined"), 2.0f, TipsStyle.Error, TipsPos.Bottom);
            }else{
                UI.GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("store.simpleIAPStore.tips.payFailed"), 2.0f, TipsStyle.Error, TipsPos.Bottom);
            }
            UI.GC_UILoading.LoadingFinish();
        }

        /// <summary>
        /// Refreshes the given row and closes the overlay. Unlike ProcessPurchase, it grants
        /// nothing and leaves the diamond label as it is.
        /// </summary>
        public void IAPBtn_PurchaseComplete(GC_UISimpleIAPStoreLi li)
        {
            GC.Trace.Log("IAPBtn_PurchaseComplete: " + li.IAPData.ID);
            li.Refresh();
            UI.GC_UILoading.LoadingFinish();
        }

        /// <summary>
        /// Only traces the failure and closes the overlay, without showing a tip.
        /// </summary>
        public void IAPBtn_PurchaseFailure(GC_UISimpleIAPStoreLi li)
        {
            GC.Trace.Log("IAPBtn_PurchaseFailure: " + li.IAPData.ID);
            UI.GC_UILoading.LoadingFinish();
        }

    }
}
