/*
 * Shows items as a paged grid of cards: it owns a GC_UIPage navigator and, whenever the page
 * changes or Init is called, destroys the current cards and creates new ones for the indices on
 * the current page. Each card's choose event is passed on as GridChoosedCardListener. Prefab must
 * be set before Init, since every card is created from m_Prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace PelveVia.UI
{
    public class GC_UIGridView : GC_UIWeiget
    {
        //**************************************************
        // INJECTION
        //**************************************************
        public RectTransform container;//Container
        //Editor Test
        public bool isEditorTest;
        //**************************************************
        // CALLBACK
        //**************************************************
        public delegate void EventHandler(GC_UIGridViewCard card);
        //Choosed Grid Listener
        public event EventHandler GridChoosedCardListener;
        //**************************************************
        // SETTING
        //**************************************************
        private GC_UIPage m_UIPage;//nav
        private string m_Prefab;
        //**************************************************
        // FUNCTION - EFFECT
        //**************************************************
        //Awake
        public override void Awake() {
            base.Awake();
            // The navigator is fetched and parented under this grid, and its page changes drive
            // Change.
            m_UIPage = GC_UIPage.Get();
            m_UIPage.transform.SetParent(T, false);
            m_UIPage.PageChangeListener += Page_ChangeListener;
        }
        //Page Change Listener
        void Page_ChangeListener(GameObject e) {
            Change();
        }
        //Init First
        public void Init(int _count,int _row,int _line) {
            // Row and Line are set before the page's Init because it computes page size from them;
            // 23 items at 5 by 3 give 2 pages, the second holding 8 cards.
            m_UIPage.Row = _row;
            m_UIPage.Line = _line;
            m_UIPage.Init(_count);
            Change();
        }
        //Set Prefab
        public string Prefab {
            set {
                m_Prefab = value;
            }
        }
        //Del the grid
        public void Del() {
            m_UIPage.PageChangeListener -= Page_ChangeListener;
            for (int i = container.childCount - 1; i >= 0; i--) {
                GC_UIGridViewCard uiCard = container.GetChild(i).GetComponent<GC_UIGridViewCard>();
                uiCard.choosedListener -= CardChoosedListener;
                Destroy(uiCard.gameObject);
            }
        }
        //Change
        private void Change() {
            //Delete All Child
            for (int i = container.childCount - 1; i >= 0; i--) {
                GC_UIGridViewCard uiCard = container.GetChild(i).GetComponent<GC_UIGridViewCard>();
                uiCard.choosedListener -= CardChoosedListener;
                Destroy(uiCard.gameObject);
            }
            //Set Begin & End Int
            int beginI = m_UIPage.BeginI;
            int endI = m_UIPage.EndI;
            int index = 0;
            //Create Card
            for (int i = beginI; i < endI; i++) {
                Vector2 pos = new Vector2();
                // Cards sit 110 units apart across and 120 down, offset 40 from the corner: with 5
                // per row, the 7th card (index 6) is at (150, -160).
                pos.x = (index % m_UIPage.Row) * 110 + 40;
                pos.y = -(index / m_UIPage.Row) * 120 - 40;
                GC_UIGridViewCard uicard = Global.G(m_Prefab).GetComponent<GC_UIGridViewCard>();
                uicard.name = i.ToString();
                uicard.transform.parent = container;
                uicard.transform.localScale = new Vector3(1,1,1);
                uicard.Sn = i;
                uicard.I = index;
                uicard.SetPos(pos);
                uicard.Open();
                uicard.choosedListener += CardChoosedListener;
                index++;
            }
        }
        //Card Choosed Listener
        private void CardChoosedListener(GC_UIGridViewCard card) {
            if (GridChoosedCardListener != null) {
                GridChoosedCardListener(card);
            }
        }
        //Act
        public override void OnUpdate() {
        }
    }
}
