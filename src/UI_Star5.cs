/*
 * Shows a 0–5 star rating by toggling children named Star1 to Star5.
 */
using UnityEngine;

using UnityEngine.UI;
using PelveVia.UI;

public class UI_Star5 : GC_UIWeiget
{
    /// <summary>
    /// 1...5个星，设置星星现实数量
    /// </summary>
    public int Star
    {
        // value 3 shows Star1–Star3 and hides Star4–Star5; zero or -1 hides all five.
        set
        {
            for (int i = 1; i <= 5; i++)
            {
                if (i <= value)
                {
                    T.Find("Star" + i).gameObject.SetActive(true);
                }
                else
                {
                    T.Find("Star" + i).gameObject.SetActive(false);
                }
            }
        }
    }
}
