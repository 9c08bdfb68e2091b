/*
 * Shows short toast messages through one shared form instance. The static Tips call opens the form
 * on first use, brings it to the front, and then applies the text, skin colors and screen
 * position. Each call restarts a timer that hides the form after the given time. FormDel only
 * deactivates the form, so the same instance is reused for every later tip.
 */
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


namespace PelveVia.UI
{
    public class GC_UITips : GC_UIForm
    {
        public const string TAG = "UI/Common/Tips/UI Tips";

        /// <summary>
        /// Shared instance reused by every Tips call once the first call has created it.
        /// </summary>
        private static GC_UITips m_Tips;

        private Image m_Bg;
        private Text m_Text;

        /// <summary>
        /// time is in seconds; style picks skin colors by enum name; pos picks the vertical
        /// placement.
        /// </summary>
        public static GC_UITips Tips(string t, float time = 3f, TipsStyle style = TipsStyle.Normal, TipsPos pos = TipsPos.Center)
        {
            if (m_Tips == null)
            {
                // The form must carry a GC_UITips component, or m_Tips stays null and the next
                // line throws.
                m_Tips = GC.UI.Open(TAG).GetComponent<GC_UITips>();
            }

            // Moving it to the last sibling draws it above UI opened after it.
            m_Tips.T.SetAsLastSibling();

            m_Tips.SetTips(t, time, style, pos);
            return m_Tips;
        }

        #region 辅助设置

        /// <summary>
        /// The skin colors are looked up by the enum value's name, such as "Normal".
        /// </summary>
        private TipsStyle Style
        {
            set
            {
                m_Bg.color = GC.UI.Skin.Active.GetColor(value.ToString());
                m_Text.color = GC.UI.Skin.Active.GetTextColor(value.ToString());
            }
        }

        /// <summary>
        /// Top and Bottom sit 120 units in from the screen edge; on a 1080-high screen they are at
        /// y = 420 and y = -420. Center stays at 0.
        /// </summary>
        private TipsPos TipsPos
        {
            set
            {
                Vector2 p = Vector2.zero;
                if (value == TipsPos.Top)
                {
                    // Integer division: an odd height of 1081 also gives 540 - 120 = 420.
                    p.y = Screen.height / 2 - 120;
                }
                else if (value == TipsPos.Bottom)
                {
                    p.y = -Screen.height / 2 + 120;
                }

                RT.anchoredPosition = p;
            }
        }

        #endregion

        /// <summary>
        /// Reactivates the form first, because FormDel deactivated it.
        /// </summary>
        private void SetTips(string txt, float time, TipsStyle style = TipsStyle.Normal, TipsPos pos = TipsPos.Center)
        {
            G.SetActive(true);

            // Child references are found once, on the first tip.
            if (m_Text == null)
            {
                m_Bg = T.Find("Tips/Bg").GetComponent<Image>();
                m_Text = T.Find("Tips/Text").GetComponent<Text>();
            }

            Style = style;
            TipsPos = pos;

            m_Text.text = txt;
            // Cancelling first restarts the countdown: a 3-second tip shown at 0 s and replaced at
            // 2 s hides at 5 s.
            CancelInvoke("FormDel");
            Invoke("FormDel", time);
        }

        /// <summary>
        /// Deactivates without releasing m_Tips, so the next Tips call reuses this object.
        /// </summary>
        public override void FormDel()
        {
            G.SetActive(false);
        }
    }
}
