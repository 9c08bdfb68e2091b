using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hit count that pops up over the crazy card.
/// </summary>
public class UI_CrazyHits : GC_UIWeiget
{
    public Text text;

    private Vector2 m_Pos;

    public Vector2 Pos
    {
        set
        {
            m_Pos = value;
            RT.anchoredPosition = value;
        }
    }

    void Start()
    {
        Invoke("Del", 1f);
    }

    public override void OnUpdate()
    {
        // Floats up two units an update until it ends.
        m_Pos.y += 2f;
        RT.anchoredPosition = m_Pos;
    }

    private void Del()
    {
        Destroy(G);
    }
}
