/*
 * Holds the game-over screen's panels and shows them one at a time. Awake publishes the instance
 * statically and shows the first panel. Each Next call shows the panel at the current index, hides
 * the others, and advances the index.
 */
using UnityEngine;

using UnityEngine.UI;
using PelveVia;
public class UI_Gameover : PelveVia.UI.GC_UIForm {
    //GameoverUI
    public const string TAG = "UI Gameover";

    /// <summary>
    /// Set in Awake; child panels call UI.Next through it.
    /// </summary>
    public static UI_Gameover UI { get; private set; }

    public Transform[] panels;

    private int m_ShowId;

    override public void Awake()
    {
        base.Awake();
        UI = this;
        Next();
    }

    public void Next()
    {
        for (int i = 0; i < panels.Length; ++i)
        {
            if (i == m_ShowId)
            {
                panels[i].gameObject.SetActive(true);
            }
            else
            {
                panels[i].gameObject.SetActive(false);
            }
        }

        // Once the index passes the last panel, a further call hides every panel.
        m_ShowId++;
    }
}
