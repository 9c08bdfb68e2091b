/*
 * Shows a shared loading overlay: Loading creates it once, brings it to the front and resets it,
 * and LoadingFinish hides it. While visible, OnUpdate spins the icon and moves a capital letter
 * through the word loading. Close either hides at once or, with isEffect true, lets OnUpdate
 * shrink the icon and hide the overlay when it gets small.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PelveVia.UI
{
    public class GC_UILoading : GC_UIForm
    {
        //**************************************************
        // SETTING
        //**************************************************
        public const string TAG = "UI/Common/Loading/UI Loading";
        private static GC_UILoading m_Instance;
        //Action Icon
        private Vector3 m_RotateSpeed = new Vector3(0, 0, -5);
        //Transform Icon
        private RectTransform m_Icon;
        //Text
        private Text m_Text;
        //str
        private int m_Count = 5;
        private int m_I = 0;
        private string m_Str = "loading";
        //Icon Size
        private Vector2 m_IconInitSize;
        private Vector2 m_IconSizeTo;
        //Is Closing
        private bool m_IsClosing = false;
        //**************************************************
        // FUNCTION
        //**************************************************
        //Loading
        public static GC_UILoading Loading() {
            if (m_Instance == null) {
                m_Instance = GC.UI.Open(TAG, "").GetComponent<GC_UILoading>();
            }
            // The same instance is reused: it is reactivated and moved to last sibling so it draws
            // above forms opened earlier, and Open clears any closing state left from before.
            m_Instance.G.SetActive(true);
            m_Instance.T.SetAsLastSibling();
            m_Instance.Open();
            return m_Instance;
        }
        //Stop Loading
        public static void LoadingFinish() {
            if (m_Instance != null) {
                // Calls Close with isEffect false, so the overlay is hidden immediately without
                // the shrink.
                m_Instance.Close();
            }
        }
        //**************************************************
        // PROPERTY
        //**************************************************
        //Singleton
        public static GC_UILoading Instance {
            get {
                if (m_Instance == null) {
                    Loading();
                }
                return m_Instance;
            }
            private set {
                m_Instance = value;
            }
        }
        //**************************************************
        // FUNCTION - EFFECT
        //**************************************************
        public override void Awake() {
            base.Awake();
            m_Icon = transform.Find("Icon").GetComponent<RectTransform>();
            m_Text = transform.Find("Text").GetComponent<Text>();
            m_IconInitSize = m_Icon.sizeDelta;
            // Target size for the closing shrink; the overlay hides once the icon's width falls
            // below 3, before this target is reached.
            m_IconSizeTo = new Vector2(2, 2);
        }
        //Open
        public override void FormOpen() {
            base.FormOpen();
            GamePauseContinueToRun(999);
        }
        //Open
        public void Open() {
            IsClosing = false;
            m_Icon.sizeDelta = m_IconInitSize;
        }
        public bool IsClosing {
            get {
                return m_IsClosing;
            }
            set {
                m_IsClosing = value;
            }
        }

        //Close
        public void Close(bool isEffect = false) {
            // Counters are reset so the next showing starts its text cycle from the first letter.
            m_Count = 5;
            m_I = 0;
            m_Icon.sizeDelta = m_IconInitSize;
            m_IsClosing = true;
            if (!isEffect) {
                G.SetActive(false);
            }
        }
        //Set the Mask Alpha
        public float MaskAlpha {
            set {
                // Any positive value hides the Mask child; zero or negative leaves it as it is,
                // and nothing here shows it again.
                if (value > 0) {
                    transform.Find("Mask").gameObject.SetActive(false);
                }
            }
        }
        public override void OnUpdate() {
            if (m_IsClosing) {
                // Each update closes 5% of the gap to size 2, so a width of 100 becomes 95.1, then
                // about 90.4, and the overlay hides once it is under 3.
                m_Icon.sizeDelta = Vector2.Lerp(m_Icon.sizeDelta, m_IconSizeTo, 0.05f);
                if (m_Icon.sizeDelta.x < 3) {
                    m_IsClosing = false;
                    G.SetActive(false);
                }
            }
            m_Icon.Rotate(m_RotateSpeed);
            m_Count--;
            // Every 5 updates one letter is upper-cased in turn: m_I 0 shows Loading, 1 shows
            // lOading, and 6 shows loadinG before m_I wraps to 0.
            if (m_Count == 0) {
                m_Count = 5;
                string a = m_Str.Substring(0, m_I).ToLower();
                string b = m_Str.Substring(m_I, 1).ToUpper();
                string c = m_Str.Substring(m_I + 1, m_Str.Length - m_I - 1).ToLower();
                m_Text.text = a + b + c;
                m_I++;
                if (m_I > m_Str.Length - 1) {
                    m_I = 0;
                }
            }
        }
    }
}
