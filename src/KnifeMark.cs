/*
 * Places a slash mark between two points with a random texture offset and size, and after 10 to 15
 * seconds fades it out and destroys it. Init must run after Awake, and the fade starts from the
 * colour Init reads.
 */
using UnityEngine;

public class KnifeMark : GameEntity
{
    private Transform           m_Mark;
    private Color               m_Color;
    private bool                m_IsDel = false;

    public override void Awake()
    {
        base.Awake();
        m_Mark                  = T.GetChild(0);
        Invoke("Del", 10f + Random.value * 5.0f);
    }

    /// <summary>
    /// 使用标记
    /// </summary>
    public void Init(Vector3 p1, Vector3 p2)
    {
        //位置
        p1                      *= 1.2f;
        p2                      *= 1.2f;
        // Both ends are pushed 20% outward from the origin and set to z 20 before the midpoint is
        // taken, so the mark is centred between them and LookAt turns it along the segment.
        p1.z                    = 20f;
        p2.z                    = 20f;
        Vector3 pos             = (p1 + p2) / 2f;
        T.position              = pos;
        T.LookAt(p2);
        //随机化贴图
        int n                   = Global.GetRndInt(0, 4);
        // Shifts the texture horizontally by n sixteenths of its width.
        Vector2 v2              = new Vector2(n * 0.0625f, 0);
        m_Mark.GetComponent<Renderer>().material.mainTextureOffset = v2;
        //颜色算法
        m_Color                 = m_Mark.GetComponent<Renderer>().material.color;
        // Scales by a factor from 0.8 to 1.6.
        T.localScale           *= 0.8f + Random.value * 0.8f;
    }

    /// <summary>
    /// 删除标记
    /// </summary>
    private void Del()
    {
        m_IsDel                 = true;
    }

    public override void OnGameUpdate()
    {
        if (m_IsDel)
        {
            // Alpha falls by 0.01 per game update, so from 1 the mark is destroyed after about 100
            // updates.
            m_Color.a           -= 0.01f;
            m_Mark.GetComponent<Renderer>().material.color = m_Color;
            if (m_Color.a <= 0)
            {
                GameObject.Destroy(G);
            }
        }
    }
    
}
