using UnityEngine;

/// <summary>
/// Flies one card of a group order and reports when it is cut.
/// </summary>
public class CardMotion : GameEntity
{
    public delegate void CardMotionEventHandler(CardMotion e);
    public event CardMotionEventHandler CardCutListener;

    private int m_GroupSn;

    private Card m_Card;

    private float m_Wait;

    private Vector3 m_Speed;

    private Vector3 m_Rotate;

    private bool m_IsCut;

    public int GroupSn
    {
        get { return m_GroupSn; }
    }

    public void OrderFly(CardGroupOrderLi order, int index)
    {
        m_GroupSn = order.Sn;

        // A buff card, else a debuff card, may take the place of the ordered one.
        string buff = order.isAllowBuffCard ? CardEmitter.Ce.GetBuffCard() : "";
        Card prefab;
        if (buff != "")
        {
            prefab = Game.Prefab.GetBuffCardPrefab(buff);
        }
        else if (order.isAllowDebuffCard && CardEmitter.Ce.IsDebuffCard)
        {
            prefab = Game.Prefab.GetDebuffCardPrefab();
        }
        else
        {
            prefab = Game.Prefab.GetCardPrefab(order.FinalTags[index]);
        }

        m_Card = Instantiate(prefab, T);
        m_Card.name = prefab.name;
        m_Card.Motion = this;
        if (Game.Scenery.isOpenShadow)
        {
            m_Card.SetShadow(m_Card.IntactCard.GetComponent<MeshFilter>().mesh, m_Card.T);
        }

        T.position = order.pos[index] + Rnd(order.randomPos);
        m_Speed = order.force[index] + Rnd(order.randomForce);
        m_Rotate = Rnd(order.randomRotate);
        m_Wait = order.interval[index];
    }

    /// <summary>
    /// A vector within plus or minus r on each axis.
    /// </summary>
    private Vector3 Rnd(Vector3 r)
    {
        return new Vector3((Random.value * 2 - 1) * r.x, (Random.value * 2 - 1) * r.y, (Random.value * 2 - 1) * r.z);
    }

    public override void OnGameUpdate()
    {
        if (m_Wait > 0)
        {
            m_Wait -= Time.deltaTime;
            return;
        }

        m_Speed += Physics.gravity * Time.deltaTime;
        T.position += m_Speed * Time.deltaTime;
        T.Rotate(m_Rotate * Time.deltaTime);

        // Falling below the screen uncut, the card escapes.
        if (m_Speed.y < 0 && T.position.y < -60)
        {
            GameData.Data.Now.escapeTotal++;
            Del();
        }
    }

    #region 切割
    /// <summary>
    /// The knife cut the card at p: scores, buffs, grading, then the card breaks.
    /// </summary>
    public void Cut(Vector3 p)
    {
        if (m_IsCut)
        {
            return;
        }
        m_IsCut = true;

        GameRoundData now = GameData.Data.Now;
        now.cutTotal++;
        if (m_Card.nthPower > 0)
        {
            now.ScoreAdd(Mathf.Pow(2, m_Card.nthPower) * CardEmitter.Ce.CEData.doubleBonus);
            now.cutDigitTotal++;
            now.cutDigitStat[m_Card.nthPower]++;
            // Cutting the highest unlocked card unlocks the next power.
            if (m_Card.nthPower == now.unlockNthPower)
            {
                now.NthPowerAdd(1);
                now.unlockDigitTime[(int)now.unlockNthPower] = Time.time - now.timeBegin;
                Game.UI.UIGaming.UnlockNthpower();
                CardEmitter.Ce.NthpowerLevelUP();
            }
        }
        else if (!BuffCut())
        {
            float deduct = Mathf.Pow(2, now.unlockNthPower);
            now.ScoreAdd(-deduct);
            now.deductScore += deduct;
            now.cutDebuffTotal++;
        }

        int graded = Graded(p);

        if (CardCutListener != null)
        {
            CardCutListener(this);
        }

        Break(graded);
        Del();
    }

    /// <summary>
    /// Runs the buff of a buff card's tag; false for any other card.
    /// </summary>
    private bool BuffCut()
    {
        CardEmitter ce = CardEmitter.Ce;
        switch (m_Card.cardTag)
        {
            case "frozen": ce.Frozen(); break;
            case "double": ce.Double(); break;
            case "fever": ce.Fever(); break;
            case "diamond": ce.Diamond(); break;
            default: return false;
        }
        GameData.Data.Now.cutBuffTotal++;
        return true;
    }

    /// <summary>
    /// Grades a cut near the card's "Center": 0 is the nearest of five grades, -1 no grade.
    /// </summary>
    private int Graded(Vector3 p)
    {
        Transform center = m_Card.T.Find("Center");
        if (center == null)
        {
            return -1;
        }

        GameRoundData now = GameData.Data.Now;
        float x = Mathf.Abs(p.x - center.position.x);
        if (now.minCutAreaX > x)
        {
            now.minCutAreaX = x;
        }

        // Each grade is 0.2 units wide, so cuts within one unit of the middle are graded.
        int graded = (int)(x / 0.2f);
        if (graded >= 5)
        {
            return -1;
        }

        now.cutGradedStat[graded]++;
        now.cutDigitStat_Graded[m_Card.nthPower]++;
        CardEmitter.Ce.GradedCut();
        GameObject star = Instantiate(Game.Prefab.gradedStar[graded], center.position, Quaternion.identity);
        star.transform.SetParent(Game.Temp, true);
        Destroy(star, 1f);

        float award = GameData.Data.Config.gradedAwardTime;
        now.timeAwardStat += award;
        now.timeLimit += award;
        return graded;
    }

    /// <summary>
    /// Two halves of the card fly apart; a graded cut gives them particles.
    /// </summary>
    private void Break(int graded)
    {
        Transform intact = m_Card.IntactCard;
        for (int i = -1; i <= 1; i += 2)
        {
            CardFragment cf = new GameObject("Card Fragment").AddComponent<CardFragment>();
            cf.T.SetParent(Game.Temp, false);
            cf.T.position = intact.position;
            Transform half = Instantiate(intact, cf.T, false);
            half.localPosition = new Vector3(i, 0, 0);
            cf.FragmentSharedMaterial = intact.GetComponent<Renderer>().sharedMaterial;
            if (graded >= 0)
            {
                cf.ActiveGraded(Game.Prefab.particles[Global.GetRndInt(0, Game.Prefab.particles.Length)], new Color(1, 0.8f, 0, 0.5f));
            }
        }
    }
    #endregion

    /// <summary>
    /// Ends the card, its shadow and this flight.
    /// </summary>
    private void Del()
    {
        m_Card.Del();
        Destroy(G);
    }
}
