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
    }

    public void Del()
    {
    }
}
