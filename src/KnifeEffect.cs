/*
 * Controls a trail effect under a parent object. Switching it on snaps it back to the parent and
 * clears the old trail, and switching it off lets it linger three seconds before it drifts away.
 * Hide picks the exit point, and OnGameUpdate eases toward it for the number of updates Active
 * set.
 */
using UnityEngine;

public class KnifeEffect : GameEntity
{

    private Transform       m_Particle;
    private CardTrail       m_DigitTrail;
    private int             m_Type = -1;
    private int             m_Count = 200;
    private Vector3         m_PosTo;

    public override void Awake()
    {
        base.Awake();
        m_DigitTrail        = T.Find("Trail").GetComponent<CardTrail>();
        m_Particle          = T.Find("Particle");
    }
	
    public bool Active
    {
        set
        {
            m_Count         = 50;

            if (value)
            {
                if (m_DigitTrail != null)
                {
                    // Every trail point is set to the parent's position so the trail restarts
                    // there instead of drawing a streak from wherever it was last.
                    int num         = m_DigitTrail.Trail.positionCount;
                    Vector3[] arr   = new Vector3[num];
                    for (int i = 0; i < num; i++)
                    {
                        arr[i]      = T.parent.position;
                    }
                    m_DigitTrail.Trail.SetPositions(arr);
                }
                T.localPosition     = Vector3.zero;
                m_Type              = -1;
                // Cancels a Hide still pending from an earlier switch-off, so the drift doesn't
                // start on a live effect.
                CancelInvoke("Hide");
            }
            else
            {
                Invoke("Hide", 3.0f);
            }
        }
    }

    private void Hide()
    {
        // Exits vertically when the effect is nearer the top or bottom than the sides: at (3, -4),
        // 3 < 6 so the target is (random -10..10, -50, 0); at (9, 2) it heads for (80, random, 0).
        // Abs(v)/v gives the sign of v.
        if (Mathf.Abs(T.position.x) < 1.5f*Mathf.Abs(T.position.y))
        {
            m_PosTo     = new Vector3(Random.value*20-10, 50.0f*Mathf.Abs(T.position.y)/ T.position.y, 0);
        }
        else
        {
            m_PosTo     = new Vector3(80.0f * Mathf.Abs(T.position.x) /T.position.x, Random.value * 20 - 10, 0);
        }
        m_Type          = 1;
    }
	
    public override void OnGameUpdate()
    {
        if (m_Type != -1)
        {
            // Covers 1% of the remaining gap per update, so the motion slows near the target and
            // stops after m_Count updates.
            T.position       = Vector3.Lerp(T.position, m_PosTo, 0.01f);
            m_Count--;
            if (m_Count == 0)
            {
                m_Type      = -1;
            }
        }
    }
}
