/*
 * Pairs a game mode with its ordered list of card group entries.
 */
using UnityEngine;

public class CardGroupOrder
{

    public GameMode mode;
    public CardGroupOrderLi[] orders;

}
