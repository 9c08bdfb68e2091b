/*
 * Draws a shadow quad that tracks a card's transform from a fixed depth. Setting Follow starts
 * tracking and enlarges the quad. Each update copies the card's rotation and an offset position,
 * and sets opacity from the card's depth. After Del it fades out and destroys itself.
 */
using UnityEngine;


public class CardShadow : GameEntity
{
    private Transform m_Follow;

    private bool m_IsActive;
    private bool m_IsFade;

    private Color m_Color;

    /// <summary>
    /// Reads the material colour once so that later updates change only its alpha. It also grows
    /// the quad by 1.3 on each assignment, so assigning twice makes it 1.69 times as large.
    /// </summary>
    public Transform Follow { set { m_Follow = value; m_Color = T.GetComponent<Renderer>().material.color; m_IsActive = true; T.localScale *= 1.3f; } }

    public float Alpha { set { m_Color.a = value; } }

    public Texture Texture { set { T.GetComponent<Renderer>().material.mainTexture = value; } }


    public void Del()
    {
        m_IsActive = false;
        // When fading is on, the object is not destroyed here; OnGameUpdate fades it out and
        // destroys it once the alpha is low enough.
        if(!m_IsFade)
        {
            Destroy(G);
        }
    }

    public override void OnGameUpdate()
    {
        if (m_IsActive)
        {
            if (m_Follow != null)
            {
                T.rotation = m_Follow.rotation;
                Vector3 p = m_Follow.position;
                p.x *= 1.4f;
                p.y += -4;
                p.z = 24.8f;
                T.position = p;

                // Deeper cards cast stronger shadows: z = 30 gives (20 + 30) / 100 = 0.5, and z =
                // -25 gives -0.05, which is clamped to 0.
                float alpha = (20 + m_Follow.position.z) / 100f;
                if (alpha < 0)
                    alpha = 0;
                if (m_IsFade)
                {
                    m_Color.a = Global.Lerp(m_Color.a, alpha, 0.1f);
                }
                else
                {
                    m_Color.a = alpha;
                }
                T.GetComponent<Renderer>().material.color = m_Color;
            }
        }else
        {
            // The alpha falls by 20% each update, so a shadow starting at 1 drops below 0.02 on
            // the 18th update (0.8^18 ≈ 0.018).
            m_Color.a *= 0.8f;
            T.GetComponent<Renderer>().material.color = m_Color;
            if (m_Color.a < 0.02f)
            {
                Destroy(G);
            }
        }
    }
}
