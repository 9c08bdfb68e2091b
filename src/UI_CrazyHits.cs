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
        set { m_Pos = value; }
    }
}
