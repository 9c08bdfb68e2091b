using UnityEngine;

/// <summary>
/// Base of every flying card: owns the card's shadow and its removal.
/// </summary>
public class CardBase : GameEntity
{
    private CardShadow m_Shadow;

    public CardShadow Shadow
    {
        get { return m_Shadow; }
    }

    public void SetShadow(Mesh mesh, Transform follow)
    {
        m_Shadow = Instantiate(Game.Prefab.cardIntactShadow);
        m_Shadow.T.SetParent(Game.Temp, false);
        m_Shadow.GetComponent<MeshFilter>().mesh = mesh;
        m_Shadow.Follow = follow;
    }

    public void Del()
    {
        if (m_Shadow != null)
        {
            m_Shadow.Del();
        }
        Destroy(G);
    }
}
