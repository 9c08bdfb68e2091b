/*
 * Turns a UI object into a button that gives visible feedback and reports clicks. Awake records
 * the rest position, the Image on the object and the optional "Icon" and "Title" children, and
 * Start routes clicks from EventTriggerListener to Click. Click darkens the image, nudges the
 * button down one unit, plays a sound and starts a three-update countdown. Update counts it down,
 * and ClickFinish then undoes both changes and only afterwards raises ClickListener, so listeners
 * run a few frames after the press. The skin, disabled and icon helpers recolour or swap the same
 * parts.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.Director;

namespace PelveVia.UI
{
    /// <summary>
    /// UI按钮
    /// </summary>
    public class GC_UIButton : GC_Entity
    {
        #region 事件声明
        /// <summary>
        /// Raised from ClickFinish with the button itself, so one handler can serve several buttons
        /// by comparing the sender.
        /// </summary>
        public delegate void EventHandler(GC_UIButton e);
        public event EventHandler ClickListener;
        #endregion

        /// <summary>
        /// True plays the shared "UI Touch" sound on click; false plays ClickSound instead, or
        /// nothing if it is unset.
        /// </summary>
        private bool                m_ActiveDefaultSound = true;

        /// <summary>
        /// 点击物体名称（点击与此名称-相同名称的物件）
        /// </summary>
        private string              m_Action = "";

        private Text                m_Title;

        private Image               m_Img;

        private Image               m_Icon;

        /// <summary>
        /// The image colour the button returns to: Click re-reads it from the Image and darkens it,
        /// and ClickFinish and IsDisabled restore from it.
        /// </summary>
        private Color               m_InitColor;

        /// <summary>
        /// Rest position for the click nudge; Click and ClickFinish write it back to the
        /// RectTransform, so it must follow any other move of the button.
        /// </summary>
        private Vector2             m_InitPos;

        /// <summary>
        /// Updates left before ClickFinish; it rests at -1 and is above zero only while a press is
        /// showing.
        /// </summary>
        private int                 m_Count;

        private bool                m_IsFocus;

        private bool                m_IsDisabled;

        private AudioSource         m_ClickSound;

        #region 初始化
        public override void Awake()
        {
            base.Awake();
            Init();
        }

        /// <summary>
        /// 初始化按钮信息
        /// </summary>
        private void Init()
        {
            m_InitPos = RT.anchoredPosition;
            if (RT.GetComponent<Image>() != null)
            {
                m_Img = RT.GetComponent<Image>();
                m_InitColor = m_Img.color;
            }
            if (RT.Find("Icon") != null)
            {
                m_Icon = RT.Find("Icon").GetComponent<Image>();
            }
            if (RT.Find("Title") != null)
            {
                m_Title = RT.Find("Title").GetComponent<Text>();
            }
        }


        void Start()
        {
            EventTriggerListener.Get(gameObject).onClick = Click;
        }

        #endregion

        public Vector2 AnchoredPosition
        {
            set
            {
                // Requires an Image on the object, since m_Img is read here to take the new rest
                // position.
                RT.anchoredPosition = value;
                m_InitPos = m_Img.rectTransform.anchoredPosition;
            }
        }

        public void MarkInitPos()
        {
            // Call after moving the button by other means, or the next click snaps it back to the
            // old position.
            m_InitPos = RT.anchoredPosition;
        }

        #region 音效
        /// <summary>
        /// 使用默认音效
        /// </summary>
        public bool ActiveDefaultSound
        {
            get
            {
                return m_ActiveDefaultSound;
            }
            set
            {
                m_ActiveDefaultSound = value;
            }
        }

        public AudioSource ClickSound
        {
            get
            {
                return m_ClickSound;
            }
            set
            {
                m_ClickSound = value;
            }
        }

        #endregion

        #region 点击动画

        private void Click(GameObject g)
        {
            // Disabled buttons get no animation, no sound and no ClickListener call; nor does a
            // click while the last one is still pressed in, so ClickFinish restores each press.
            if (m_IsDisabled || m_Count > 0)
            {
                return;
            }
            if (m_Img != null)
            {
                // Re-reads the current colour so changes from ActiveSkin or BgColor are kept.
                // Color fields are plain floats, so adding 0.1 back in ClickFinish restores the
                // exact values.
                m_InitColor = m_Img.color;
                m_InitColor.r -= 0.1f;
                m_InitColor.g -= 0.1f;
                m_InitColor.b -= 0.1f;
                m_Img.color = m_InitColor;
            }
            // Three Update calls later the count reaches 0 and ClickFinish runs.
            m_Count = 3;
            m_InitPos.y--;
            RT.anchoredPosition = m_InitPos;
            if (m_ActiveDefaultSound)
            {
                GC.Director.Sound.Play("UI Touch", GC_SoundType.Sound);
            }
            else
            {
                if (m_ClickSound != null)
                {
                    m_ClickSound.Play();
                }
            }
        }
        private void ClickFinish()
        {
            if (m_Img != null)
            {
                m_InitColor.r += 0.1f;
                m_InitColor.g += 0.1f;
                m_InitColor.b += 0.1f;
                m_Img.color = m_InitColor;
            }
            m_InitPos.y++;
            RT.anchoredPosition = m_InitPos;

            //事件监听
            if (ClickListener != null)
            {
                ClickListener(this);
            }
        }
        #endregion

        #region 文案
        public string Title
        {
            get
            {
                // Needs a "Title" child; the getter, unlike the setter, does not check for one.
                return m_Title.text;
            }
            set
            {
                if (m_Title != null)
                {
                    m_Title.text = value;
                }
            }
        }
        #endregion

        #region 图片

        /// <summary>
        /// Only stored and returned in this class.
        /// </summary>
        public string Action
        {
            get
            {
                return m_Action;
            }
            set
            {
                m_Action = value;
            }
        }
        
        public Sprite Sprite
        {
            get
            {
                return m_Img.sprite;
            }
            set
            {
                m_Img.sprite = value;
            }
        }

        public Sprite Icon
        {
            get
            {
                return m_Icon.sprite;
            }
            set
            {
                m_Icon.sprite = value;
            }
        }
        /// <summary>
        /// 激活图标 关闭标题文本
        /// </summary>
        public void ActiveIcon()
        {
            if (m_Icon != null)
                m_Icon.gameObject.SetActive(true);
            if (m_Title != null)
                m_Title.gameObject.SetActive(false);
        }

        #endregion

        public Color BgColor
        {
            set
            {
                // Sets the Image without touching m_InitColor; the next click picks the new colour
                // up, but enabling the button before any click restores the colour from Awake or
                // the last click.
                T.GetComponent<Image>().color = value;
            }
        }

        public bool IsDisabled
        {
            get
            {
                return m_IsDisabled;
            }
            set
            {
                m_IsDisabled = value;
                if (m_IsDisabled)
                {
                    // Disabled shows the rest colour at 60% alpha, and enabling puts m_InitColor
                    // back. Without an Image only the flag changes.
                    Color disabledColor = m_InitColor;
                    disabledColor.a = 0.6f;

                    if (m_Img != null)
                    {
                        m_Img.color = disabledColor;
                        return;
                    }
                }
                else if (m_Img != null)
                {
                    m_Img.color = m_InitColor;
                }
            }
        }

        public bool IsFocus
        {
            get
            {
                return m_IsFocus;
            }
            set
            {
                m_IsFocus = value;
            }
        }

        /// <summary>
        /// 激活皮肤颜色
        /// </summary>
        /// <param name="key"></param>
        public void ActiveSkin(string key)
        {
            if (m_Img != null)
            {
                // Colours come from the active skin by key, with icon and title both taking its
                // text colour; m_InitColor is not updated, though the next click re-reads the
                // image.
                m_Img.color = GC.UI.Skin.Active.GetColor(key);
            }
            if (m_Icon != null)
            {
                m_Icon.color = GC.UI.Skin.Active.GetTextColor(key);
            }
            if (m_Title != null)
            {
                m_Title.color = GC.UI.Skin.Active.GetTextColor(key);
            }
        }

        public override void Update()
        {
            // At rest the count goes from 0 to -1 and then stays there, so ClickFinish runs once
            // per press.
            if (m_Count >= 0)
            {
                m_Count--;
                if (m_Count == 0)
                {
                    ClickFinish();
                }
            }
        }
    }
}
