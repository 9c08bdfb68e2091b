/*
 * Works out pages for a navigator: Init computes how many pages a count needs for the current Row
 * and Line, builds one numbered point button per page and reselects a page. Clicking a point sets
 * Page from its label and raises PageChangeListener, and BeginI and EndI give the index range for
 * that page. Setting Page also recolours the points, marking the one named after the page as
 * normal and the rest as disabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace PelveVia.UI
{
    public class GC_UIPage : GC_UIWeiget
    {
        //**************************************************
        // SETTING
        //**************************************************
        //data
        private int m_Count = 1;
        private int m_PageTotal = 1;
        private int m_Page = 1;
        private int m_Row = 5;
        private int m_Line = 3;
        private int m_PageSize = 3;
        //graphic
        private int m_Padding = 55;
        private string m_Align = "center";
        //first
        private bool m_IsInit = true;
        //**************************************************
        // CALLBACK
        //**************************************************
        public delegate void EventHandler(GameObject e);
        //Page Change Listener
        public event EventHandler PageChangeListener;
        //**************************************************
        // FUNCTION - STATIC
        //**************************************************
        //Get Itself
        public static GC_UIPage Get() {
            return GC.UI.GetPelveVia("UI Page").GetComponent<GC_UIPage>();
        }
        //Init First - count
        public void Init(int _count) {
            // Earlier points are removed first, so calling Init again replaces them rather than
            // adding more.
            Del();
            m_Count = _count;
            m_PageSize = m_Row * m_Line;
            // Ceiling division: 23 items at 15 per page gives 23/15 + 1 = 2 pages, while 30 items
            // gives 3 less 1 = 2; a count of 0 gives 0 pages.
            m_PageTotal = m_Count / m_PageSize + 1;
            if (m_Count % m_PageSize == 0) {
                m_PageTotal--;
            }
            for (int i = 0; i < m_PageTotal; i++) {
                Vector2 pos = new Vector2();
                pos.y = 0;
                if (m_Align == "center") {
                    // Centred points straddle 0: with 3 pages and padding 55 they sit at -55, 0
                    // and 55, with 2 pages at -27.5 and 27.5. Left align runs right from 0, and
                    // any other value runs left.
                    pos.x = (i - (m_PageTotal - 1) / 2f) * m_Padding;
                } else if (m_Align == "left") {
                    pos.x = (i) * m_Padding;
                } else {
                    pos.x = (-i) * m_Padding;
                }
                RectTransform pointRT = GC.UI.GetPelveVia("UI Page Point").GetComponent<RectTransform>();
                // The names p1, p2 and so on are what Page matches to colour the current point.
                pointRT.name = "p" + (i + 1);
                pointRT.SetParent(T, false);
                pointRT.anchoredPosition = pos;
                pointRT.GetComponent<GC_UIButton>().MarkInitPos();
                pointRT.GetComponent<GC_UIButton>().ClickListener += PointClickListener;
                pointRT.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
            }
            if (m_IsInit) {//Init first
                m_IsInit = false;
            }
            // Keeps the current page number, but no further than the last page.
            if (m_Page > m_PageTotal && m_PageTotal > 0) {
                m_Page = m_PageTotal;
            }
            Page = m_Page;
            //when total is 1 : go hide
            if (m_PageTotal == 1) {
                // Only a total of exactly 1 hides the navigator; a total of 0 leaves it shown with
                // no points.
                G.SetActive(false);
            } else {
                G.SetActive(true);
            }
        }
        //Point Click Listener
        private void PointClickListener(GC_UIButton e) {
            // The page number is parsed from the point's Text label, which Init sets to i + 1.
            Page = int.Parse(e.transform.Find("Text").GetComponent<Text>().text);
            if (PageChangeListener != null) {
                PageChangeListener(gameObject);
            }
        }
        //Align
        public string Align {
            set {
                m_Align = value;
            }
        }
        //Get/Set Row
        public int Row {
            get {
                return m_Row;
            }
            set {
                m_Row = value;
            }
        }
        //Get/Set Line
        public int Line {
            get {
                return m_Line;
            }
            set {
                m_Line = value;
            }
        }
        //Get Begin I
        public int BeginI {
            get {
                // First index on the page: page 2 with 15 per page starts at 15.
                return (m_Page - 1) * m_PageSize;
            }
        }
        //Get End I
        public int EndI {
            get {
                // Exclusive end, capped at the count: page 2 of 23 items at 15 per page ends at 23
                // instead of 30.
                int endI = m_Page * m_PageSize;
                if (endI > m_Count) {
                    endI = m_Count;
                }
                return endI;
            }
        }
        //Get Page Size
        public int PageSize {
            get {
                return m_PageSize;
            }
        }
        //Get Page Total
        public int PageTotal {
            get {
                return m_PageTotal;
            }
        }
        //Get/Set Page
        public int Page {
            get {
                return m_Page;
            }
            set {
                m_Page = value;
                //Update Color
                for (int i = 0; i < T.childCount; i++) {
                    Image pointImage = T.GetChild(i).GetComponent<Image>();
                    pointImage.color = GC.UI.Skin.Active.disabled;
                    if (pointImage.name == "p" + value) {
                        pointImage.color = GC.UI.Skin.Active.normal;
                    }
                }
            }
        }
        //Delete After Clean
        public void Del() {
            for(int i = 0;i<T.childCount;i++) {
                GameObject go = T.GetChild(i).gameObject;
                // Renaming takes the point out of Page's name match at once, because Destroy only
                // takes effect later and Init recolours right after this.
                go.name = "del";
                go.GetComponent<GC_UIButton>().ClickListener -= PointClickListener;
                Destroy(go);
            }
        }
        //Do act
        public override void OnUpdate() {

        }
    }
}
