/*
 * One item row in a simple store list. Assigning ItemData renders the row: localized texts, the
 * sprite, and one of three button states chosen from the purchase count and the item's active
 * flag. Clicks on the choose and buy buttons are forwarded through EventListener as Choose or Buy
 * actions. Del removes the click handlers that Start adds.
 */
using System;
using PelveVia.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelveVia.Store
{
    public class GC_UISimpleItemStoreLi : GC_UIWeiget
    {

        public const string TAG = "UI/Store/UI Simple Item Store Li";


        public Image itemImg;
        public Text titleTxt;
        public Text infoTxt;
        public GC_UIButton activedBtn;
        public GC_UIButton activeBtn;
        public GC_UIButton buyBtn;

        private GC_ItemData m_ItemData;
        private Image m_Bg;
        private Color m_InitColor;



        public event EventHandler EventListener;
        public delegate void EventHandler(GC_UISimpleItemStoreLi e, SimpleItemStoreAction action);

        /// <summary>
        /// Captures the background Image and its original colour. ItemData tints from this captured
        /// colour, so Awake has to run before ItemData is set.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            m_Bg = T.GetComponent<Image>();
            m_InitColor = m_Bg.color;
        }

        private void Start()
        {
            activedBtn.ClickListener += Btn_ClickListener;
            activeBtn.ClickListener += Btn_ClickListener;
            buyBtn.ClickListener += Btn_ClickListener;
        }

        /// <summary>
        /// All three buttons share this handler, but activedBtn matches neither branch, so clicking
        /// the already-active button raises no event.
        /// </summary>
        private void Btn_ClickListener(GC_UIButton e)
        {

            if (e == activeBtn)
            {
                if (EventListener != null)
                {
                    EventListener(this, SimpleItemStoreAction.Choose);
                }
            }
            else if (e == buyBtn)
            {
                if (EventListener != null)
                {
                    EventListener(this, SimpleItemStoreAction.Buy);
                }
            }
        }

		public void Del()
		{
			activedBtn.ClickListener -= Btn_ClickListener;
			activeBtn.ClickListener -= Btn_ClickListener;
			buyBtn.ClickListener -= Btn_ClickListener;
		}

		#region 赋值，获取数据
		/// <summary>
		/// 表格数据
		/// </summary>
		public GC_ItemData ItemData
        {
            get { return m_ItemData; }
            set
            {
                // Each assignment redraws the whole row, resetting mask, colour and buttons, so no
                // state from a previous item survives.
                m_ItemData = value;
                if (titleTxt != null)
                {
                    titleTxt.text = GC.Localization.Dict.GetDictByTag(m_ItemData.languageDictTag + "_title");
                }
                if (infoTxt != null) {
                    infoTxt.text = GC.Localization.Dict.GetDictByTag(m_ItemData.languageDictTag + "_info");
                }
                


                itemImg.sprite = GC_Atlas.GetSprite(m_ItemData.atlas, m_ItemData.img);

                //重置显示 去除 Skin 皮肤的影响
                itemImg.transform.parent.Find("Lock Mask").gameObject.SetActive(false);
                // Default look before the state is decided: background dimmed to 80% of the
                // original with alpha 0.93, and all three buttons hidden. An owned, active item
                // restores the full colour further down.
                Color c = m_InitColor * 0.8f;
                c.a = 0.93f;
                m_Bg.color = c;
                activedBtn.G.SetActive(false);
                activeBtn.G.SetActive(false);
                buyBtn.G.SetActive(false);

                //未购买物品
                if ((m_ItemData.initPlayerPaySum + GC.Player.Data.PlayerProperty.Get_Item_PurchasedQuantity(m_ItemData.tag)) == 0)
                {
                    // Reached when the initial count plus the purchased count is zero, e.g.
                    // initPlayerPaySum 0 and nothing bought. The lock mask is shown and the buy
                    // button is priced.
                    itemImg.transform.parent.Find("Lock Mask").gameObject.SetActive(true);

                    buyBtn.G.SetActive(true);


                    // A diamond price takes precedence over gold. If both are zero, the button
                    // keeps whatever title it had; only the gold branch swaps the icon.
                    if (m_ItemData.diamond > 0)
                    {
                        buyBtn.Title = m_ItemData.diamond.ToString();
                    }
                    else if (m_ItemData.gold > 0)
                    {
                        buyBtn.Icon = GC_Atlas.GetSprite("PelveVia","icon_gold");
                        buyBtn.Title = m_ItemData.gold.ToString();
                    }

                }
                else
                {
                    //激活
                    if (m_ItemData.isActive)
                    {
                        // An owned, active item gets the original background colour and the
                        // activated button. An owned but inactive item shows the choose button
                        // instead.
                        m_Bg.color = m_InitColor;
                        activedBtn.G.SetActive(true);
                    }
                    else
                    {
                        activeBtn.G.SetActive(true);
                    }
                }

            }
        }
        #endregion


    }
}
