using UnityEngine;

/// <summary>
/// A card prefab: its tag, game mode, power of two and poker suit.
/// </summary>
public class Card : CardBase
{
    public string cardTag = "";
    public GameMode gameMode;
    public int nthPower;
    public PokerType pokerType;

    private Transform m_IntactCard;

    private CardMotion m_Motion;

    public Transform IntactCard
    {
        get
        {
            // Found on first use, so it works on prefabs that never woke.
            if (m_IntactCard == null)
            {
                m_IntactCard = T.Find("Intact Card");
            }
            return m_IntactCard;
        }
    }

    /// <summary>
    /// The flight that carries this card and takes its cut.
    /// </summary>
    public CardMotion Motion
    {
        set { m_Motion = value; }
    }

    void OnTriggerEnter(Collider c)
    {
        // Only the knife's colliders (layer 30) cut.
        if (m_Motion != null && c.gameObject.layer == 30)
        {
            m_Motion.Cut(c.transform.position);
        }
    }
}
