/*
 * Shows a language check box that opens a grid of language cards when clicked, and builds that
 * grid the first time it is opened. Picking a card hides the grid, updates the flag icon and
 * stored tag, and raises ChoosedListener with the tag. GC_UILanguageCheck owns the grid container
 * and subscribes to each card, while GC_UILanguageCard only reports its own click. Awake must run
 * before Init because Init writes to the image that Awake finds, and Del drops the button and card
 * subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

namespace PelveVia.GameSetting {
    public class GC_UILanguageCheck : GC_Entity {
        public event EventHandler ChoosedListener;

        /// <summary>
        /// Language tag from Init or from the last picked card; it stays empty until one of these
        /// runs.
        /// </summary>
        string m_LanguageStr = "";

        Text m_Title;
        Image m_LanguageImg;
        Transform m_Container;
        GC_UIButton m_Btn;

        public override void Awake () {
            base.Awake();

            // The child paths are fixed; if a child is missing, Find returns null and the
            // GetComponent call on it throws.
            m_Title = T.Find("Title").GetComponent<Text>();
            m_LanguageImg = T.Find("Check Box/Icon").GetComponent<Image>();
            m_Container = T.Find("Check Box/Chooser");
            m_Btn = T.Find("Check Box").GetComponent<GC_UIButton>();

            m_Btn.ClickListener += ClickListener;
        }

        private void ClickListener (GC_UIButton e) {
            OpenChooser();
        }

        public void Init (string language) {
            m_LanguageStr = language;
            // The sprite name is Language_ plus the tag, the same rule the cards use, so the check
            // box and a card show the same icon for a language.
            m_LanguageImg.sprite = GC_Atlas.GetSprite("PelveVia", "Language_" + m_LanguageStr);
        }

        public string Title {
            set { m_Title.text = value; }
        }

        public string Language {
            get { return m_LanguageStr; }
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        public void Del () {
            m_Btn.ClickListener -= ClickListener;

            // Walks every child that OpenChooser added to the container and removes this object's
            // handler from each card.
            int length = m_Container.childCount;
            for (int i = 0; i < length; i++) {
                m_Container.GetChild(i).GetComponent<GC_UILanguageCard>().ChoosedListener -= LiChoosedListener;
            }
        }

        /// <summary>
        /// 打开选择语言界面
        /// </summary>
        void OpenChooser () {
            // The container is shown on every click, but its cards are built only while it has no
            // children, so later opens reuse the first grid.
            m_Container.gameObject.SetActive( true);

            // 如果是第一次执行这个，那么将整个语言表呈现出来
            if (m_Container.childCount == 0) {
                Localization.LanguageData[] languageDataList = GC.Localization.Language.LanguageData;

                // 装载，总共有多少种语言？然后确定要生成多少行数据，每行3个
                Vector2 childSize = new Vector2( 80, 80);
                Vector2 childMargin = new Vector2( 10, 10);
                // 每行3列的格子
                int line = 3;
                int length = languageDataList.Length;

                // 装载在列数上最长占了多少？
                int longestLine = length;
                // 如果总的数量高于预设横排数量，那么按照预设横排数量设置最宽
                if (longestLine > line) longestLine = line;
                // Ceiling division: 5 languages give (5 + 2) / 3 = 2 rows, with longestLine capped
                // at 3 columns.
                int rows = (length + line - 1) / line;
                // 编辑尺寸
                Vector2 size = new Vector2( longestLine * (childSize.x + childMargin.x) + childSize.x / 2 - childMargin.x,
                                                rows * (childSize.y + childMargin.y) + childSize.y / 2 + childMargin.y);
                // With 5 languages the container becomes 3 * 90 + 40 - 10 = 300 wide and 2 * 90 +
                // 40 + 10 = 230 high. An empty list still sizes it 30 by 50 but builds no cards,
                // so the next open tries to build again.
                m_Container.GetComponent<RectTransform>().sizeDelta = size;

                // 创建每个格子
                for (int i = 0; i < length; i++) {
                    // 这是列的控制，自增，一共3列，所以%他
                    float x = (i % line) * (childSize.x + childMargin.x) + childSize.x / 4;
                    // 这是行的控制，整除
                    float y = -(i / line) * (childSize.y + childMargin.y) - childSize.y / 4 - childMargin.y;
                    // 创建prefab并让他呈现预期的位置
                    var li = GC_UILanguageCard.Get();
                    // Passing false keeps the card's local layout values instead of its world
                    // position when it moves under the container.
                    li.transform.SetParent( m_Container, false);
                    // Card 4 sits in column 4 % 3 = 1 and row 4 / 3 = 1, at x = 90 + 20 = 110 and
                    // y = -90 - 20 - 10 = -120.
                    li.GetComponent<RectTransform>().anchoredPosition = new Vector2( x, y);

                    // Subscribed as the card is created, so every card reports back here; Del
                    // later walks the same children to unsubscribe.
                    li.ChoosedListener += LiChoosedListener;
                    li.Init( languageDataList[i].tag);
                    li.Title = languageDataList[i].title;
                }
            }
        }

        private void LiChoosedListener (GC_UILanguageCard card) {
            m_Container.gameObject.SetActive( false);
            // Takes the card's current sprite rather than looking it up again, so both show the
            // same icon.
            m_LanguageImg.sprite = card.Sprite;
            m_LanguageStr = card.Language;
            if (ChoosedListener != null) ChoosedListener.Invoke( this, card.Language);
        }

        /// <summary>
        /// This delegate hides System.EventHandler inside the class, so ChoosedListener uses this
        /// two-argument signature.
        /// </summary>
        public delegate void EventHandler (GC_UILanguageCheck e, string language);
    }

    /// <summary>
    /// One selectable language cell: it holds its tag, shows its icon and title, and raises
    /// ChoosedListener with itself when its icon is clicked.
    /// </summary>
    public class GC_UILanguageCard : GC_Entity {
        /// <summary> 存储GCool UUI UI路径 </summary>
        public const string TAG = "UI/Game Setting/UI Language Card";
        
        public event EventHandler ChoosedListener;

        string m_Language;

        Image m_Icon;
        Text m_Title;
        GC_UIButton m_Btn;

        public static GC_UILanguageCard Get () {
            // Asks GC.UI for a UI object by TAG and returns its card component; the caller
            // parents, places and initializes it.
            return GC.UI.GetPelveVia(TAG).GetComponent<GC_UILanguageCard>();
        }

        public override void Awake () {
            base.Awake();

            m_Icon = T.Find("Icon").GetComponent<Image>();
            m_Title = T.Find("Title").GetComponent<Text>();
            // The button is on the icon object, so only a click on the icon selects the card.
            m_Btn = m_Icon.GetComponent<GC_UIButton>();

            m_Btn.ClickListener += ClickListener;
        }

        private void ClickListener (GC_UIButton e) {
            if (ChoosedListener != null) ChoosedListener( this);
        }

        public void Init (string language) {
            m_Language = language;

            m_Icon.sprite = GC_Atlas.GetSprite("PelveVia", "Language_" + language);
        }

        public Sprite Sprite {
            get { return m_Icon.sprite; }
        }

        public string Language {
            get { return m_Language; }
        }

        public string Title {
            set { m_Title.text = value; }
            get { return m_Title.text; }
        }

        public delegate void EventHandler (GC_UILanguageCard card);
    }
}
