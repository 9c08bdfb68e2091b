using UnityEngine;

/// <summary>
/// Shakes an object, such as the camera man.
/// </summary>
public class Earthquake : GC_Entity
{
    private Vector3 m_InitPos;

    private float m_Range;

    private float m_Damping;

    private int m_Times;

    public static Earthquake Get(GameObject go)
    {
        Earthquake e = go.GetComponent<Earthquake>();
        if (e == null)
        {
            e = go.AddComponent<Earthquake>();
        }
        return e;
    }

    public void Quake(float range, float damping, int times)
    {
        // A quake during a quake keeps the first rest position.
        if (m_Times <= 0)
        {
            m_InitPos = T.localPosition;
        }
        m_Range = range;
        m_Damping = damping;
        m_Times = times;
    }

    public override void OnUpdate()
    {
        if (m_Times > 0)
        {
            // Each update shakes within the range, which shrinks by damping; the last one settles back.
            m_Times--;
            m_Range *= m_Damping;
            Vector3 offset = new Vector3(Random.value - Random.value, Random.value - Random.value, 0) * m_Range;
            T.localPosition = m_Times > 0 ? m_InitPos + offset : m_InitPos;
        }
    }
}
