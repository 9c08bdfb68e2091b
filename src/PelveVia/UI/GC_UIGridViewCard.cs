/*
 * Reacts to clicks as a selectable card for GC_UIGridView: an unlocked card raises
 * choosedListener, runs the CardChoosed hook and plays a success sound, while a locked card only
 * plays an error sound. CardLock dims the card and CardActive restores the colour captured in
 * Awake. Open and CardChoosed are empty hooks for subclasses; the grid calls Open after placing a
 * card.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.Director;
namespace PelveVia.UI
{
    public class GC_UIGridViewCard : GC_UIWeiget
    {
        //**************************************************
        // INJECTION
        //**************************************************
        public Text snText;
        //**************************************************
        // CALLBACK
        //**************************************************
        public delegate void EventHandler(GC_UIGridViewCard card);
        //Choosed Listener
        public event EventHandler choosedListener;
        //**************************************************
        // SETTING
        //**************************************************
        //status
        private GC_UIGridViewCardStatus m_Status;
        private int m_SN;
        private int m_I;
        //color
        private Color m_InitColor;
        private GC_UIButton m_Btn;
        //**************************************************
        // FUNCTION - EFFECT
        //**************************************************
        //Awake
        public override void Awake() {
            base.Awake();
            // The Image colour at Awake is the reference that CardLock dims and CardActive
            // restores, so it should be the unlocked look.
            m_InitColor = T.GetComponent<Image>().color;
            m_Btn = T.GetComponent<GC_UIButton>();
            // The card plays its own success or error sound in place of the button's default one.
            m_Btn.ActiveDefaultSound = false;
            m_Btn.ClickListener += ClickListener;
        }
        //ClickListener
        private void ClickListener(GC_UIButton e) {
            bool isAct = false;
            // Any status other than Lock counts as clickable.
            if (m_Status != GC_UIGridViewCardStatus.Lock) {
                isAct = true;
            }
            if (isAct) {
                if (choosedListener != null) {
                    choosedListener(this);
                }
                CardChoosed();
                GC.Director.Sound.Play("UI Success", GC_SoundType.Sound);
            } else {
                GC.Director.Sound.Play("UI Error", GC_SoundType.Sound);
            }
        }
        //Set the pos of this
        public void SetPos(Vector2 pos) {
            RT.anchoredPosition = pos;
            m_Btn.MarkInitPos();
        }
        //Get/Set Sn
        public virtual int Sn {
            get {
                return m_SN;
            }
            set {
                m_SN = value;
                // The label is one-based, so Sn 0 shows 1 and Sn 14 shows 15; snText must be
                // assigned before Sn is set.
                snText.text = (value + 1).ToString();
            }
        }
        //Get/Set I
        public int I {
            get {
                return m_I;
            }
            set {
                m_I = value;
            }
        }
        //Card Status
        public GC_UIGridViewCardStatus Status {
            get {
                return m_Status;
            }
        }
        //Open
        public virtual void Open() {
        }
        //Card lock
        public virtual void CardLock() {
            m_Status = GC_UIGridViewCardStatus.Lock;
            Image img = T.GetComponent<Image>();
            Color col = m_InitColor;
            // Red, green and blue are cut to 70% while alpha is kept: (1, 0.5, 0.2) becomes (0.7,
            // 0.35, 0.14).
            col.r *= 0.7f;
            col.g *= 0.7f;
            col.b *= 0.7f;
            img.color = col;
        }
        //Card Active
        public virtual void CardActive() {
            m_Status = GC_UIGridViewCardStatus.Active;
            T.GetComponent<Image>().color = m_InitColor;
        }
        //Card Choosed
        public virtual void CardChoosed() {

        }
        //Act
        public override void OnUpdate() {

        }
    }
}
