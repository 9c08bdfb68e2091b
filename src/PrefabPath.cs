using UnityEngine;

/// <summary>
/// 预制件路径管理器
/// </summary>
public class PrefabPath : GameEntity
{
    private Card[] m_AllCardPrefabs;

    // Cards 注册
    public Card[] cardPrefabs;
    public Card[] cardLetterPrefabs;
    public Card[] cardBuffPrefabs;
    public Card[] cardDebuffPrefabs;

    // Crazy Card
    public CrazyCard crazyCardPrefab;

    // Card Shadow
    public CardShadow cardIntactShadow;
    public GameObject cardTriggerDummy;
    public Material cardShadowMat;

    // Graded Star
    public GameObject[] gradedStar;

    // 卡牌碎片
    public GameObject[] particles;

    // Knife Track
    public GameObject knifeTrackPrefab;
    public GameObject knifeColliderPrefab;
    // 刀痕
    public KnifeMark knifeMarkPrefab;

    // 测试分身
    public GameObject testDummy;


    /// <summary>
    /// 随机获取 Debuff 卡片预制 <para> 卡片的Tag 可以指定为生成的卡片预制 </para> 
    /// </summary>
    /// <param name="cardTag"> 卡片Tag </param>
    /// <returns></returns>
    public Card GetDebuffCardPrefab(string cardTag = "")
    {
        // The random pick is made first. A matching cardTag overrides it, and an unknown tag falls
        // back to the random pick. An empty array throws.
        int i = Global.GetRndInt(0, cardDebuffPrefabs.Length);
        if (cardTag != "")
        {
            for (int j = 0; j < cardDebuffPrefabs.Length; j++)
            {
                if (cardDebuffPrefabs[j].cardTag == cardTag)
                {
                    i = j;
                    break;
                }
            }
        }

        return cardDebuffPrefabs[i];
    }

    /// <summary>
    /// 随机获取 Buff 卡片预制 <para> 卡片的Tag 可以指定为生成的卡片预制 </para> 
    /// </summary>
    /// <param name="cardTag"> 卡片Tag </param>
    /// <returns></returns>
    public Card GetBuffCardPrefab(string cardTag = "")
    {
        int i = Global.GetRndInt(0, cardBuffPrefabs.Length);
        if (cardTag != "")
        {
            for (int j = 0; j < cardBuffPrefabs.Length; j++)
            {
                if (cardBuffPrefabs[j].cardTag == cardTag)
                {
                    i = j;
                    break;
                }
            }
        }

        return cardBuffPrefabs[i];
    }

    /// <summary>
    /// 根据 tag 获取卡片制品 <para> 如果为 '?' 则返回 随机卡牌 </para>
    /// </summary>
    /// <param name="cardTag"> 卡片tag </param>
    /// <returns></returns>
    public Card GetCardPrefab(string cardTag)
    {
        // 整合卡牌库
        if (m_AllCardPrefabs == null)
        {
            // Built once on first use. Null entries are skipped, and the array is cut to the cards
            // kept.
            m_AllCardPrefabs = new Card[cardPrefabs.Length + cardLetterPrefabs.Length + cardBuffPrefabs.Length + cardDebuffPrefabs.Length];
            int j = 0;
            for (int i = 0; i < cardPrefabs.Length; i++)
            {
                if (cardPrefabs[i] != null)
                {
                    m_AllCardPrefabs[j] = cardPrefabs[i];
                    j++;
                }
            }
            for (int i = 0; i < cardLetterPrefabs.Length; i++)
            {
                if (cardLetterPrefabs[i] != null)
                {
                    m_AllCardPrefabs[j] = cardLetterPrefabs[i];
                    j++;
                }
            }
            for (int i = 0; i < cardBuffPrefabs.Length; i++)
            {
                if (cardBuffPrefabs[i] != null)
                {
                    m_AllCardPrefabs[j] = cardBuffPrefabs[i];
                    j++;
                }
            }
            for (int i = 0; i < cardDebuffPrefabs.Length; i++)
            {
                if (cardDebuffPrefabs[i] != null)
                {
                    m_AllCardPrefabs[j] = cardDebuffPrefabs[i];
                    j++;
                }
            }
            System.Array.Resize(ref m_AllCardPrefabs, j);
        }

        Card cardPrefab = null;

        if (cardTag != "?")
        {
            // Returns null when no card matches the tag.
            for (int i = 0; i < m_AllCardPrefabs.Length; i++)
            {
                if (m_AllCardPrefabs[i].cardTag == cardTag)
                {
                    cardPrefab = m_AllCardPrefabs[i];
                    break;
                }
            }
        }
        else
        {
            bool rndOff = false;
            // Rejection sampling: draws until a card fits the mode. The loop never ends if no card
            // qualifies, for example when no Crazy2048 card has 0 < nthPower <= unlockNthPower.
            while (!rndOff)
            {
                rndOff = true;
                int i = Global.GetRndInt(0, m_AllCardPrefabs.Length);
                cardPrefab = m_AllCardPrefabs[i];
                if(Game.Gm.Mode == GameMode.Crazy2048)
                {
                    if (cardPrefab.nthPower <= 0 || cardPrefab.nthPower > GameData.Data.Now.unlockNthPower || cardPrefab.gameMode != Game.Gm.Mode)
                    {
                        rndOff = false;
                    }
                }else if(Game.Gm.Mode == GameMode.RedBlackWar)
                {
                    if(cardPrefab.gameMode != Game.Gm.Mode)
                    {
                        rndOff = false;
                    }
                    // Spades that do qualify are kept only 30% of the time.
                    if(cardPrefab.pokerType == PokerType.Spade && Random.value > 0.3f)
                    {
                        rndOff = false;
                    }
                }
            }
        }
        return cardPrefab;
    }
}
