/*
 * Flips a toggle switch when its check box is clicked: the new state sets a target position and
 * colour for the sliding bar and relabels it ON or OFF, then OnUpdate eases the bar toward that
 * target. The state starts true, and every assignment to Check raises changeListener, whether or
 * not the value changed. Awake must run before Check or Title is used, since it resolves the
 * Title, Check Box and Check Box/Bar children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace PelveVia.UI
{
    public class GC_UICheck : GC_UIWeiget
    {
        //**************************************************
        // SETTING
        //**************************************************
        //vars
        private Text m_Title;
        private GC_UIButton m_Btn;
        private RectTransform m_CheckBar;
        private Image m_CheckBarImg;
        private bool m_IsChecked = true;
        //default pos
        private Vector2 m_InitPos;
        private Vector2 m_PosTo;
        //If is moving posion
        private bool m_IsMoving = false;
        //col to 
        private Color m_ColorTo;
        //**************************************************
        // CALLBACK
        //**************************************************
        public delegate void EventHandler(GC_UICheck e);
        //Check Change
        public event EventHandler changeListener;
        //**************************************************
        // FUCTION - EFFECT
        //**************************************************
        //Awake
        public override void Awake() {
            base.Awake();
            m_Title = T.Find("Title").GetComponent<Text>();
            m_Btn = T.Find("Check Box").GetComponent<GC_UIButton>();
            m_CheckBar = T.Find("Check Box/Bar").GetComponent<RectTransform>();
            m_CheckBarImg = m_CheckBar.GetComponent<Image>();
            m_InitPos = m_CheckBar.anchoredPosition;
            m_Btn.ClickListener += ClickListener;
        }
        //Click
        private void ClickListener(GC_UIButton e) {
            Check = !Check;
        }
        //Title
        public string Title {
            get {
                return m_Title.text;
            }
            set {
                m_Title.text = value;
            }
        }
        //Check
        public bool Check {
            get {
                return m_IsChecked;
            }
            set {
                m_IsChecked = value;
                // Any set starts the animation, even to the current value, so OnUpdate keeps
                // working until the bar reaches the target again.
                m_IsMoving = true;
                if (m_IsChecked) {
                    m_PosTo = m_InitPos;
                    m_ColorTo = GC.UI.Skin.Active.focus;
                    m_CheckBar.Find("Title").GetComponent<Text>().text = "ON";
                } else {
                    m_PosTo = m_InitPos * -1;
                    m_ColorTo = GC.UI.Skin.Active.disabled;
                    m_CheckBar.Find("Title").GetComponent<Text>().text = "OFF";
                }
                GamePauseContinueToRun(2);
                if (changeListener != null) {
                    changeListener(this);
                }
            }
        }
        //Check: 0-false 1-true
        public int Check01 {
            get {
                int check = 0;
                if (m_IsChecked) {
                    check = 1;
                }
                return check;
            }
            set {
                if (value == 0) {
                    Check = false;
                } else {
                    Check = true;
                }
            }
        }
        //Do act
        public override void OnUpdate() {
            if (m_IsMoving) {
                // Each update moves 20% of the remaining gap, so from x = -30 toward 30 the bar
                // goes to -18, then -8.4; once the x gap is under 0.1 the loop stops and snaps
                // position and colour exactly to their targets. Only x is compared for the stop
                // test.
                m_CheckBarImg.color = Color.Lerp(m_CheckBarImg.color, m_ColorTo, 0.2f);
                m_CheckBar.anchoredPosition = Vector2.Lerp(m_CheckBar.anchoredPosition, m_PosTo, 0.2f);
                if (Mathf.Abs(m_PosTo.x - m_CheckBar.anchoredPosition.x) < 0.1f) {
                    m_IsMoving = false;
                    m_CheckBar.anchoredPosition = m_PosTo;
                    m_CheckBarImg.color = m_ColorTo;
                }
            }
        }
    }
}
