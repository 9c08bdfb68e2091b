using UnityEngine;

/// <summary>
/// One flying piece of a burst card; reports when it is removed.
/// </summary>
public class CardFragment : GameEntity
{
    public delegate void CardFragmentEventHandler(CardFragment e);
    public event CardFragmentEventHandler FragmentDelListener;

    private Vector3 m_SpeedScale = Vector3.one;
    private Material m_FragmentSharedMaterial;

    private Vector3 m_Speed;
    private Vector3 m_Rotate;
    private float m_Alpha = 1;

    public Vector3 SpeedScale
    {
        set { m_SpeedScale = value; }
    }

    /// <summary>
    /// The pieces under the fragment take one copy of this material, which fades.
    /// </summary>
    public Material FragmentSharedMaterial
    {
        set
        {
            m_FragmentSharedMaterial = new Material(value);
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            {
                r.sharedMaterial = m_FragmentSharedMaterial;
            }
        }
    }

    public void ActiveGraded(GameObject particle, Color color)
    {
        GameObject go = Instantiate(particle, T, false);
        go.GetComponent<Renderer>().material.color = color;
    }

    void Start()
    {
        // Flies away from the card's middle, where its piece lies, and upwards.
        Vector3 d = T.childCount > 0 ? T.GetChild(0).localPosition : Vector3.zero;
        m_Speed = new Vector3(d.x + Random.value - Random.value, d.y + Random.value * 4, Random.value - Random.value) * 3;
        m_Speed = Vector3.Scale(m_Speed, m_SpeedScale);
        m_Rotate = new Vector3(Random.value, Random.value, Random.value) * 360;
    }

    public override void OnGameUpdate()
    {
        m_Speed += Physics.gravity * Time.deltaTime;
        T.position += m_Speed * Time.deltaTime;
        T.Rotate(m_Rotate * Time.deltaTime);

        // Fades out in 1.5 seconds, then ends.
        m_Alpha -= Time.deltaTime / 1.5f;
        if (m_FragmentSharedMaterial != null)
        {
            Color c = m_FragmentSharedMaterial.color;
            c.a = m_Alpha;
            m_FragmentSharedMaterial.color = c;
        }
        if (m_Alpha <= 0)
        {
            if (FragmentDelListener != null)
            {
                FragmentDelListener(this);
            }
            Destroy(G);
        }
    }
}
