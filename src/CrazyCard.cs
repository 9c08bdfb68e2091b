/*
 * Runs a bonus card that floats up, counts knife contacts and then explodes into scored fragments.
 * Open starts it: it sets the material for the current mode, extends the lifetime by the emitter's
 * time bonus and records the start time. OnGameUpdate eases the card toward its resting point and
 * calls Bomb once the lifetime has passed. Until then, OnTriggerEnter counts contacts from layer
 * 30 and shows a hits popup. Bomb breaks the card into 27 fragments, turns the hit count into
 * score and raises CrazyFinishListener. The card deletes itself after all 27 fragments have
 * reported their deletion.
 */
using UnityEngine;


public class CrazyCard : CardBase
{



    void OnTriggerEnter(Collider c)
    {

        // Contacts after the explosion are ignored, so the hit count is frozen at the value that
        // Bomb scored.
        if (m_IsBomb)
            return;


        if (c.gameObject.layer != 30)
            return;



        // m_Hit starts at 100, so each further 100 contacts raise m_HitOk by one. For example, the
        // 200th total value produces "2 Hits".
        m_Hit++;
        if (m_Hit % 100 == 0)
        {

            m_HitOk++;



            Vector3 newUIPos = T.position;
            newUIPos.x += (Random.value - Random.value) * 2.0f;
            newUIPos.y += (Random.value - Random.value) * 2.0f;
            newUIPos.z = Random.value * 2.0f;

            // The popup is placed by projecting the card's world position into the UI canvas.
            UI_CrazyHits uiHits = GC.UI.GetWeiget("UI Crazy Hits").GetComponent<UI_CrazyHits>();
            uiHits.text.text = m_HitOk + " Hits";
            uiHits.Pos = Global.World2UIPoint(T, GC.UI.Canvas, GC.UI.Cam);
            GC.UI.AddWeigetIntoGroup(uiHits.T, "Crazy Hits");

        }

    }






    public delegate void CrazyCardEventHandler(CrazyCard e);
    public event CrazyCardEventHandler CrazyFinishListener;


    /// <summary>
    /// Set by Bomb; it stops further hit counting and keeps Bomb from running twice.
    /// </summary>
    bool m_IsBomb;


    Transform m_IntactCard;

    /// <summary>
    /// 1 after Open; while set, OnGameUpdate drifts the card toward m_PosTo.
    /// </summary>
    int m_Status;

    /// <summary>
    /// Counts fragment deletions reported back from Bomb's 27 fragments.
    /// </summary>
    int m_Del;


    int m_Hit = 100;
    /// <summary>
    /// Starts at 1 and is the hit count used for scoring in Bomb.
    /// </summary>
    int m_HitOk = 1;



    /// <summary>
    /// Seconds from Open until the explosion; Open adds the emitter's crazyTimeBonus to it.
    /// </summary>
    float m_Time = 4.0f;

    Vector3 m_PosTo = new Vector3(0.0f, 2.0f, 0.0f);

    float m_OldTime;


    public void Open()
    {

        // The intact mesh is looked up, and the shadow created, only on the first Open.
        if (m_IntactCard == null)
        {

            m_IntactCard = T.Find("Intact Card");

            if (Game.Scenery.isOpenShadow)
            {
                SetShadow(m_IntactCard.GetComponent<MeshFilter>().mesh, T);
                Shadow.T.localScale = new Vector3(6, 6, 6);
            }

        }

        G.SetActive(true);

        m_Status = 1;

        m_Time += CardEmitter.Ce.CEData.crazyTimeBonus;
        m_OldTime = Time.time;



        // In Crazy2048 the card takes the material of the card prefab named by the current
        // unlockNthPower; in RedBlackWar it takes the "pj16" card's material.
        if (Game.Gm.Mode == GameMode.Crazy2048)
            m_IntactCard.GetComponent<Renderer>().sharedMaterial = Game.Prefab.GetCardPrefab(GameData.Data.Now.unlockNthPower + "").IntactCard.GetComponent<Renderer>().sharedMaterial;
        else if (Game.Gm.Mode == GameMode.RedBlackWar)
            m_IntactCard.GetComponent<Renderer>().sharedMaterial = Game.Prefab.GetCardPrefab("pj16").IntactCard.GetComponent<Renderer>().sharedMaterial;

    }


    /// <summary>
    /// Copies the meshes of children Card1 to Card27 from another crazy card; both cards need all
    /// 27 children.
    /// </summary>
    public void CloneMesh(CrazyCard cc)
    {

        for (int i = 1; i <= 27; i++)
        {

            T.Find("Card" + i).GetComponent<MeshFilter>().mesh = cc.T.Find("Card" + i).GetComponent<MeshFilter>().mesh;

        }

    }

    void Bomb()
    {

        m_IsBomb = true;
        m_IntactCard.gameObject.SetActive(false);


        int j = 0;

        // Each of the 27 piece children is moved under a new CardFragment, which is itself
        // parented to this card, so the pieces keep their place. Every fragment reports back to
        // FragmentDelListener.
        for (int i = 1; i <= 27; i++)
        {

            CardFragment cf = new GameObject("Bomb Fragment" + i).AddComponent<CardFragment>();

            Transform t = T.Find("Card" + i);
            t.gameObject.SetActive(true);
            t.SetParent(cf.T, false);



            cf.SpeedScale = new Vector3(1.2f, 1.0f, 1.0f);
            cf.T.SetParent(T, false);
            cf.FragmentSharedMaterial = m_IntactCard.GetComponent<Renderer>().sharedMaterial;

            cf.FragmentDelListener += FragmentDelListener;

            // Among pieces with a "Center" child, every second one gets a random particle tinted
            // half-transparent red.
            if (t.Find("Center") != null)
            {

                j++;
                if (j % 2 == 0)
                {

                    Color color = Color.red;
                    color.a = 0.5f;

                    cf.ActiveGraded(Game.Prefab.particles[Global.GetRndInt(0, Game.Prefab.particles.Length)], color);

                }

            }

        }

        float score = 0;
        float mul = 1.0f;
        float num = m_HitOk;


        if (Game.Gm.Mode == GameMode.Crazy2048)
        {

            // Hits above unlockNthPower add 0.2 each to a multiplier, and the exponent is capped.
            // For example, with unlockNthPower 5 and 8 hits, mul is 1.6 and the score is 1.6 × 2^5
            // = 51.2.
            if (num > GameData.Data.Now.unlockNthPower)
            {

                mul = 1.0f + (num - GameData.Data.Now.unlockNthPower) * 0.2f;
                num = GameData.Data.Now.unlockNthPower;

            }

            score = mul * Mathf.Pow(2, num);

        }
        else if (Game.Gm.Mode == GameMode.RedBlackWar)
        {

            // RedBlackWar scores 16 per hit; any other mode scores 0.
            score = num * 16;

        }



        GameData.Data.Now.crazyCardHits = num;
        // The recorded crazy score includes the emitter's score bonus, truncated to int, while
        // ScoreAdd receives the score without it.
        GameData.Data.Now.crazyCardScore = (int)(score + CardEmitter.Ce.CEData.crazyScoreBonus);
        GameData.Data.Now.ScoreAdd(score);


        Game.UI.UIGaming.Score.OpenEffect();
        Earthquake.Get(GC.Director.Cameraman.gameObject).Quake(2.0f, 0.98f, 100);
        GC.Director.Sound.Play("Bomb", PelveVia.Director.GC_SoundType.Sound);


        if (Game.Scenery.isOpenShadow)
            Shadow.Del();


        if (CrazyFinishListener != null)
            CrazyFinishListener(this);

    }

    /// <summary>
    /// Unsubscribes each fragment as it goes. After 27 deletions, which is one per fragment from
    /// Bomb, it deletes the card itself.
    /// </summary>
    void FragmentDelListener(CardFragment cf)
    {

        cf.FragmentDelListener -= FragmentDelListener;

        m_Del++;
        if (m_Del >= 27)
        {

            Del();

        }

    }



    public override void OnGameUpdate()
    {

        if (m_Status == 1)
        {
            // Moves 2% of the remaining gap each update, so the card slows as it nears (0, 2, 0).
            T.position = Vector3.Lerp(T.position, m_PosTo, 0.02f);

        }

        if ((Time.time - m_OldTime) > m_Time)
        {

            if (!m_IsBomb)
                Bomb();

        }

    }

}
