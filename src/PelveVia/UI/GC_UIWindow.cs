/*
 * Wraps a UI window whose optional children are found by name. Awake looks up the "Close Button"
 * and "Back Button" children, hides them and forwards their clicks as windowCloseListener and
 * windowBackListener; Del removes those subscriptions. Start brings the window to the front and
 * moves its "Basic Form UI" child behind it. The title, subtitle and background setters look up
 * their children by path on every call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace PelveVia.UI
{
    /// <summary>
    /// 窗口
    /// </summary>
    public class GC_UIWindow : GC_Entity
    {
        public delegate void EventHandler(GC_UIWindow e);
        public event EventHandler windowCloseListener;
        public event EventHandler windowBackListener;



        /// <summary>
        /// These stay null when the matching child is absent during Awake.
        /// </summary>
        private GC_UIButton m_CloseBtn;
        private GC_UIButton m_BackBtn;

        /// <summary>
        /// Awake
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            if(this.T.Find("Close Button") != null)
            {
                m_CloseBtn = this.T.Find("Close Button").GetComponent<GC_UIButton>();
                m_CloseBtn.ClickListener += CloseClickListener;
                // Hidden until a caller sets ActiveCloseBtn to true.
                m_CloseBtn.gameObject.SetActive(false);
            }

            if (this.T.Find("Back Button") != null)
            {
                m_BackBtn = this.T.Find("Back Button").GetComponent<GC_UIButton>();
                m_BackBtn.ClickListener += BackClickListener;
                m_BackBtn.gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            // 将此窗口放置于最前面
            this.T.SetAsLastSibling();

            // 将背景移动到最后面
            var background = this.T.Find("Basic Form UI") as RectTransform;
            if(background != null)
            {
                // Reparented to the window's own parent as the first sibling, so it renders
                // beneath the window and all later siblings; its local values are kept.
                background.SetParent(this.T.parent, false);
                background.SetAsFirstSibling();
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        public void Del()
        {
            // Unsubscribes only from buttons whose child is still found, mirroring the lookups in
            // Awake.
            if (this.T.Find("Back Button") != null)
            {
                m_BackBtn.ClickListener -= BackClickListener;
            }

            if (this.T.Find("Close Button") != null)
            {
                m_CloseBtn.ClickListener -= CloseClickListener;
            }
        }



        /// <summary>
        /// Close Button
        /// </summary>
        public bool ActiveCloseBtn
        {
            // Usable only when Awake found a "Close Button" child.
            set { m_CloseBtn.gameObject.SetActive(value); }
        }

        /// <summary>
        /// Raises windowCloseListener with this window; does nothing without subscribers.
        /// </summary>
        private void CloseClickListener(GC_UIButton e)
        {
            if (windowCloseListener != null)
            {
                windowCloseListener(this);
            }
        }


        /// <summary>
        /// Back Button
        /// </summary>
        public bool ActiveBackBtn
        {
            // Usable only when Awake found a "Back Button" child.
            set { m_BackBtn.gameObject.SetActive(value); }
        }


        private void BackClickListener(GC_UIButton e)
        {
            if (windowBackListener != null)
            {
                windowBackListener(this);
            }
        }




        /// <summary>
        /// Window Title
        /// </summary>
        public string WindowTitle
        {
            set
            {
                // The "Title/Text" child must exist; the shadow copy is updated only when present.
                this.T.Find("Title/Text").GetComponent<Text>().text = value;

                if (this.T.Find("Title/Text Shadow") != null)
                {
                    this.T.Find("Title/Text Shadow").GetComponent<Text>().text = value;
                }
            }
        }

        /// <summary>
        /// Window Title back Font size
        /// </summary>
        public int WindowTitleFontSize
        {
            set
            {
                this.T.Find("Title/Text").GetComponent<Text>().fontSize = value;

                if (this.T.Find("Title/Text Shadow") != null)
                {
                    this.T.Find("Title/Text Shadow").GetComponent<Text>().fontSize = value;
                }

                var title = this.T.Find("Title").GetComponent<RectTransform>();
                var s = title.sizeDelta;
                // Integer division: a size of 36 gives 3 * 15 = 45, and any value below 10 gives a
                // height of 0.
                s.y = (value / 10) * 15;
                title.sizeDelta = s;
            }
        }

        /// <summary>
        /// 隐藏窗口标题
        /// </summary>
        public void HideWindowTitle()
        {
            this.T.Find("Title").gameObject.SetActive(false);
        }

        /// <summary>
        /// 副标题
        /// </summary>
        public string Subtitle
        {
            set
            {
                // Setting any subtitle also makes the Subtitle child active.
                this.T.Find("Subtitle").gameObject.SetActive(true);
                this.T.Find("Subtitle").GetComponent<Text>().text = value;
            }
        }



        /// <summary>
        /// Bg color
        /// </summary>
        public Color Bgcolor
        {
            set { this.T.Find("Bg/Bg").GetComponent<Image>().color = value; }
        }

    }
}
