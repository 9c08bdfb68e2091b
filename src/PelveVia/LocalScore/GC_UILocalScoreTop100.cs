/*
 * Shows one ranking's local top-100 list as a vertical stack of 62-unit rows inside a scrolling
 * container. Open clears old rows and builds one row per positive score, numbering them from 1. It
 * highlights the first row whose score equals the player's score, sizes the container to fit the
 * rows, and scrolls it toward that row.
 */
using UnityEngine;

using UnityEngine.UI;
using PelveVia;
using PelveVia.UI;
namespace PelveVia.LocalScore
{
    public class GC_UILocalScoreTop100 : PelveVia.UI.GC_UIForm
    {
        public const string TAG = "UI/Local Score/UI Local Score Top100";

        public Transform container;

        // Use this for initialization
        void Start()
        {
            // Window is set up in Start, so it comes after the first Open call only if Open runs
            // later in the same frame.
            Window.WindowTitle = "TOP 100";
            Window.ActiveCloseBtn = true;
        }

        /// <summary>
        /// score is the value to highlight; top100 supplies the scores in display order.
        /// </summary>
        public void Open(float score,LocalTop100 top100)
        {
            // Removes rows from an earlier Open so repeated calls do not stack duplicates.
            Global.DelAllChild(container);

            int focusIndex = 0;
            bool isFocus = false;
            float itemHeight = 62;
            float[] scoreArr = top100.GetTop100();
            int len = scoreArr.Length;
            int rowCount = len;
            for (int i = 0; i < len; i++)
            {
                // A score of zero or below ends the list, so it and everything after it are
                // skipped and rowCount becomes its index; with 7 positive scores rowCount is 7.
                if (scoreArr[i] <= 0)
                {
                    rowCount = i;
                    break;
                }

                Vector2 p = new Vector2();
                p.x = 0;
                // Rows stack downward from the container's anchor: the row at index 3 sits at y =
                // -186.
                p.y = -itemHeight * i;

                GC_UILocalScoreTop100Li li = GC.UI.GetPelveVia("UI/Local Score/UI Local Score Top100 Li").GetComponent<GC_UILocalScoreTop100Li>();
                li.transform.SetParent(container, false);
                li.GetComponent<RectTransform>().anchoredPosition = p;

                // Rank shown is one-based, so index 0 shows as rank 1.
                li.Init(i + 1, scoreArr[i]);


                // Only the first matching row gets focus.
                if (!isFocus && Mathf.Abs(score - scoreArr[i]) < 0.00001f)
                {
                    isFocus = true;
                    focusIndex = i;
                    li.Focus();
                }
            }

            // Container height matches the rows shown: 12 rows give 12 × 62 = 744.
            Vector2 size = container.GetComponent<RectTransform>().sizeDelta;
            size.y = itemHeight * rowCount;
            container.GetComponent<RectTransform>().sizeDelta = size;

            // The comparison allows a tolerance of 0.00001 because scores are floats.
            Vector2 pos = container.GetComponent<RectTransform>().anchoredPosition;
            // Scrolls so the row above the focused one is at the top; e.g. a match at row 5
            // scrolls to 4 × 62 = 248. A match at row 1, or none, stays at the top.
            if (rowCount > 1 && focusIndex > 0)
            {
                focusIndex--;
            }
            pos.y = itemHeight * focusIndex;
            container.GetComponent<RectTransform>().anchoredPosition = pos;
        }
    }
}
