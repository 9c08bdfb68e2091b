/*
 * Finds the Gaming and Home children in Awake and switches between them: IntoHome opens Home and
 * hides Gaming, and NewGame hides Home and starts the Gaming display.
 */
using PelveVia.UI;

/// <summary>
/// UI主体容器。包含所有大的UI区域，如：游戏UI，主界面UI等。
/// </summary>
public class UI_Main : GC_UIForm
{
    //游戏的UI。
    private UI_Gaming m_UIGaming;

    private UI_Home m_UIHome;

    public override void Awake()
    {
        base.Awake();

        m_UIGaming = T.Find("Gaming").GetComponent<UI_Gaming>();
        m_UIHome=T.Find("Home").GetComponent<UI_Home>();
    }

    public void IntoHome()
    {
        m_UIHome.Open();
        m_UIGaming.G.SetActive(false);
    }
    public void NewGame()
    {
        m_UIHome.Hide();
        m_UIGaming.NewGame();
    }

    public UI_Gaming UIGaming
    {
        get { return m_UIGaming; }
    }
    public UI_Home UIHome
    {
        get { return m_UIHome; }
    }
}
