/*
 * One in-app purchase entry in a store list. Start calls Refresh, which spawns the entry's 3D
 * prefab on first use, fills the localized title and description, and hides the buy and restore
 * buttons once the purchase limit is reached. IAPData must be assigned before Start runs, because
 * Refresh reads it without a null check.
 */
using System;
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.Store
{
    /// <summary>
    /// 商店元素
    /// </summary>
    public class GC_UISimpleIAPStoreLi : GC_UIWeiget
    {
        public Transform point3D;
        public Text titleTxt;
        public Text descriptionText;
        public GameObject IAPBtn;
        public GameObject restoreBtn;

        private GC_IAPData m_IAPData;

        private GameObject m_3D;


        private void Start()
        {
            Refresh();
        }

        public void Refresh()
        {

			// The prefab is instantiated only once, so later Refresh calls reuse it. It is handed
			// to the UI manager together with point3D and the GC_UIForm found two parents up.
			if (m_3D == null)
			{
				m_3D = Instantiate(m_IAPData.prefab, Vector3.zero, new Quaternion());
				GC.UI.AddCoverPrefab(m_3D, point3D, T.parent.parent.GetComponent<GC_UIForm>());
			}
			titleTxt.text = GC.Localization.Dict.GetDictByTag(m_IAPData.dictPrefixTag + "_title");
			descriptionText.text = GC.Localization.Dict.GetDictByTag(m_IAPData.dictPrefixTag + "_description");

			//购买数量
			if (GC.Player.Data.PlayerProperty.Get_IAP_PurchasedQuantity(m_IAPData.ID) >= m_IAPData.payLimit && m_IAPData.payLimit != 0)
			{
				IAPBtn.SetActive(false);
				if (restoreBtn != null)
				{
					restoreBtn.SetActive(false);
				}
				T.Find("Corner_Mark").gameObject.SetActive(true);
			}
		}


        #region 获取，设置数据
        public GC_IAPData IAPData
        {
            get { return m_IAPData; }
            set
            {
                m_IAPData = value;
            }
        }
        #endregion

    }
}
