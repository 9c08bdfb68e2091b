/*
 * A single tab in a tab strip. Init lays the tab out from a UITabsConfig by its index and
 * precomputes normal and focused sizes and positions. Setting Focus then switches between the two
 * and applies colour, sprite or skin according to the config flags. Awake must run before Title or
 * Focus is used, and Init before Focus, because Focus reads the config.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PelveVia.UI
{

	/// <summary>
	/// 顶层tab
	/// </summary>
	public class GC_UIATab : GC_UIWeiget
    {
        private Image m_Bg;
        private Text m_Title;
        private Vector2 m_InitSize;
        private Vector2 m_InitPos;
        private Vector2 m_FocusSize;
        private Vector2 m_FocusPos;
        private UITabsConfig m_Config;

        /// <summary>
        /// 切换标签的标签
        /// </summary>
        public string action = "";

        private bool m_IsFocus;


        public override void Awake()
        {
            base.Awake();
            m_Bg = RT.GetComponent<Image>();
            m_Title = RT.Find("Text").gameObject.GetComponent<Text>();

        }

	    public void Init(UITabsConfig config, int i)
	    {
			m_Config = config;
		    Vector2 pos = Vector2.zero;
		    // Each axis whose margin is nonzero after truncation to int is offset by index times
		    // size plus margin, with y going downward. For example, size.x 100, margin.x 10 and
		    // index 2 give x 220, while size.y 40, margin.y 5 and index 2 give y -70. A margin
		    // between -1 and 1 leaves that axis at 0.
		    if ((int)m_Config.margin.x != 0)
		    {
			    pos.x = (config.size.x + config.margin.x) * i;
		    }
		    if ((int)m_Config.margin.y != 0)
		    {
			    pos.y = (-config.size.y + config.margin.y) * i;
		    }
		    RT.sizeDelta = m_Config.size;
		    RT.anchoredPosition = pos;

		    m_InitSize = m_FocusSize = RT.sizeDelta;
		    m_InitPos = m_FocusPos = RT.anchoredPosition;

		    // The focused state grows by focus_margin and shifts back by the same amount. For
		    // example, focus_margin.x 8 makes the tab 8 wider and moves it 8 to the left.
		    if ((int)m_Config.focus_margin.x != 0)
		    {
			    m_FocusSize.x += m_Config.focus_margin.x;
			    m_FocusPos.x -= m_Config.focus_margin.x;
		    }
		    if ((int)m_Config.focus_margin.y != 0)
		    {
			    m_FocusSize.y += m_Config.focus_margin.y;
			    m_FocusPos.y -= m_Config.focus_margin.y;
		    }
		}

	    public string Title
	    {
		    set{ m_Title.text = value;}
	    }

	    /// <summary>
	    /// 处于焦点状态
	    /// </summary>
	    public bool Focus
	    {
		    get { return m_IsFocus; }
		    set
		    {
				m_IsFocus = value;
				if (m_IsFocus)
				{
					if (m_Config.isFocusChangeColor)
					{
						m_Bg.color = m_Config.focusColor;
					}
					if (m_Config.isFocusChangeSprite)
					{
						m_Bg.sprite = m_Config.focusSprite;
					}
					//字体颜色
					if (m_Config.isAppleSkin)
					{
						// Skin colours are applied after the config colour, so when isAppleSkin is
						// set they override focusColor.
						m_Bg.color = GC.UI.Skin.Active.focus;
						m_Title.color = GC.UI.Skin.Active.focusText;
					}

					RT.sizeDelta = m_FocusSize;
					RT.anchoredPosition = m_FocusPos;
				}
				else//非当前页
				{
					if (m_Config.isFocusChangeColor)
					{
						m_Bg.color = m_Config.defaultColor;
					}
					if (m_Config.isFocusChangeSprite)
					{
						m_Bg.sprite = m_Config.defaultSprite;
					}
					//字体颜色
					if (m_Config.isAppleSkin)
					{
						m_Bg.color = GC.UI.Skin.Active.normal;
						m_Title.color = GC.UI.Skin.Active.normalText;
					}

					RT.sizeDelta = m_InitSize;
					RT.anchoredPosition = m_InitPos;
				}
			}
	    }



	}
}
