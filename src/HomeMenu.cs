/*
 * Builds a 3D menu from its child objects. Awake turns each child into a clickable entry and pairs
 * it with a UI_HomeMenuLi label from GC.UI.GetWeiget, whose name and title come from the child's
 * name. A click sends the child's name to MenuJump, which opens the matching game mode, form or
 * service. Open and Close switch the menu and every label together.
 */
using UnityEngine;
using PelveVia.UI;

/// <summary>
/// The 3D home menu: opens, closes and jumps to a named page.
/// </summary>
public class HomeMenu : GC_Entity
{
    /// <summary> 菜单标签的预设体 </summary>
    public const string LI_TAG = "UI/Main/Home Menu Li";

    private UI_HomeMenuLi[] m_Lis;

    public override void Awake()
    {
        base.Awake();

        // Each child is an entry: its name is the MenuJump key and "home.menu.<name>" its title.
        m_Lis = new UI_HomeMenuLi[T.childCount];
        for (int i = 0; i < m_Lis.Length; i++)
        {
            Transform t = T.GetChild(i);
            EventTriggerListener.Get(t.gameObject).onClick = MenuClickListener;

            m_Lis[i] = GC.UI.GetWeiget(LI_TAG).GetComponent<UI_HomeMenuLi>();
            m_Lis[i].name = t.name;
            m_Lis[i].Title = GC.Localization.Dict.GetDictByTag("home.menu." + t.name);
            m_Lis[i].Follow3D = t;
        }
    }

    private void MenuClickListener(GameObject go)
    {
        MenuJump(go.name);
    }

    public void Open()
    {
        G.SetActive(true);
        // The labels are switched one by one as well as G, so they show and hide with the menu.
        for (int i = 0; i < m_Lis.Length; i++)
        {
            m_Lis[i].G.SetActive(true);
        }
    }

    public void Close()
    {
        G.SetActive(false);
        for (int i = 0; i < m_Lis.Length; i++)
        {
            m_Lis[i].G.SetActive(false);
        }
    }

    public void MenuJump(string menu)
    {
        // Keys must match child names exactly, case included; a name that matches no case does
        // nothing.
        switch (menu)
        {
            case "Play":
                Game.Gm.NewGame(GameMode.Crazy2048);
                break;
            case "HowToPlay":
                GC.UI.Open(UI_HowToPlay.TAG);
                break;
            case "Store":
                GC.UI.Open(PelveVia.Store.GC_UISimpleItemStore.TAG);
                break;
            case "Vip":
                GC.UI.Open(PelveVia.Store.GC_UISimpleIAPStore.TAG);
                break;
            case "Ranking":
                GC.Ranking.OpenUI();
                break;
            case "Setting":
                GC.GameSetting.OpenUI();
                break;
            case "Player":
                GC.Player.PlayerCenter();
                break;
        }
    }
}
