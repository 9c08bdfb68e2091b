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

    public Transform IntactCard
    {
        get { return m_IntactCard; }
    }
}
