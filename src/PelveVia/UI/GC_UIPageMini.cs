/*
 * Page indicator that draws one dot per page. Setting Total rebuilds the dots, named P0, P1 and so
 * on, centred on this object. Setting Page clamps the value to 1..Total and highlights the
 * matching dot.
 */
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.UI {

    /// <summary>
    /// 静态页码,用于在拥有多个页码的情境下指示目前的页码 适合不滚动，页码少
    /// </summary>
    public class GC_UIPageMini : GC_UIWeiget {

		private int m_Total;
	    /// <summary>
	    /// 总页码
        /// </summary>
		public int Total {
			get {
				return m_Total;
			}
			set {
				m_Total = value;
				Global.DelAllChild(T); // 清空 
				// Dots are spaced 15 units apart and centred on the parent: with 5 pages, startX =
				// -(5-1)/2*15 = -30, giving x = -30, -15, 0, 15, 30.
				int splitLen = 15;
				float startX = - (m_Total - 1) / 2f * splitLen;
				for(int i =0 ; i < m_Total; i++) {
					Vector2 p = Vector2.zero;
					p.x = startX + i * splitLen; 
					RectTransform rt = GC.UI.GetPelveVia("UI Page Mini Point").transform as RectTransform;
					rt.name = "P" + i;
					rt.anchoredPosition = p; 
					rt.SetParent(T,false); 
				}
				
			}
		}



	    private int m_Page = 1;

	    /// <summary>
	    /// 当前页
	    /// </summary>
	    public int Page
	    {
		    get { return m_Page; }
		    set
		    {
				m_Page = value;
				// Clamping to Total first and then to 1 means a Total of 0 still gives page 1. For
				// example, Page 7 with 5 pages becomes 5, so P4 gets alpha 0.5 and the others 0.2.
				if (m_Page > m_Total)
				{
					m_Page = m_Total;
				}
				if (m_Page < 1)
				{
					m_Page = 1;
				}

				int p = m_Page - 1;
				for (int i = 0; i < T.childCount; i++)
				{
					Image img = T.GetChild(i).GetComponent<Image>();
					Color c = new Color(0.4f,0.4f,0.4f);
					if (img.name == "P" + p)
					{
						c.a = 0.5f;
					}
					else
					{
						c.a = 0.2f;
					}
					img.color = c;
				}
			}
	    }
    }

}
