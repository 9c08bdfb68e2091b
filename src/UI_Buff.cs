/*
 * Shows active buff icons in a centred row, 120 units apart. OpenBuff looks up the fever, double
 * or frozen entry, sets its duration, activates it and then lays out the row again.
 */
using UnityEngine;
using PelveVia.UI;

public class UI_Buff : GC_UIWeiget
{


    public UI_BuffLi feverUI;
    public UI_BuffLi doubleUI;
    public UI_BuffLi frozenUI;



    public void OpenBuff(string buff, float duration)
    {

        GetLi(buff).Duration = duration;
        GetLi(buff).Active = true;

        Refresh();

    }

    /// <summary>
    /// Counts the active children, then places them from left to right. For example, three active
    /// icons start at −120 and land at −120, 0 and 120. Every child needs a UI_BuffLi component.
    /// </summary>
    public void Refresh()
    {


        int num = 120;
        int m = 0;
        for (int i = 0; i < T.childCount; i++)
        {

            if (T.GetChild(i).gameObject.activeSelf)
                m++;

        }

        int j = 0;
        float offset = -((m - 1) * num) / 2.0f;
        for (int i = 0; i < T.childCount; i++)
        {

            UI_BuffLi li = T.GetChild(i).GetComponent<UI_BuffLi>();
            if (li.G.activeSelf)
            {

                Vector2 v2 = Vector2.zero;
                v2.x = offset + num * j;

                li.Pos = v2;

                j++;

            }

        }


    }



    /// <summary>
    /// Names other than "fever", "double" and "frozen" return null.
    /// </summary>
    UI_BuffLi GetLi(string buff)
    {

        UI_BuffLi li = null;

        if (buff == "fever")
            li = feverUI;
        else if (buff == "double")
            li = doubleUI;
        else if (buff == "frozen")
            li = frozenUI;

        return li;

    }
}
