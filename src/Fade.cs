/*
 * Animates the alpha of its own object as a small state machine. FadeIn or FadeOut stores a
 * per-update step (and, for a fade-in, a target) and sets the state. Each OnUpdate then moves the
 * alpha one step and goes idle once the target is reached. Alpha reads and writes a Graphic's
 * colour when the object has one, and otherwise its Renderer's material colour under the name set
 * through colorName. Only a finished fade-out raises FadeoutFinishListener.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of its object's colour, a UI graphic's or its material's colorName, in to a level or
/// out to zero, one step per update.
/// </summary>
public class Fade : GC_Entity
{
    public delegate void FadeEventHandler(Fade e);
    public event FadeEventHandler FadeoutFinishListener;

    private string m_ColorName = "_Color";

    private float m_Speed;

    private float m_To;

    //-1. 静止状态，1.淡入，2.淡出
    private int m_Status = -1;

    /// <summary>
    /// Reuses the object's Fade when there is one, so repeated calls share one state.
    /// </summary>
    public static Fade Get(GameObject go)
    {
        Fade f = go.GetComponent<Fade>();
        if (f == null)
        {
            f = go.AddComponent<Fade>();
        }
        return f;
    }

    public string colorName
    {
        set { m_ColorName = value; }
    }

    public void FadeIn(float speed, float alpha)
    {
        // The step is applied per update, not per second: speed 0.1 from alpha 0 to a target of
        // 0.5 takes five updates.
        m_Speed = speed;
        m_To = alpha;
        m_Status = 1;
    }

    public void FadeOut(float speed)
    {
        m_Speed = speed;
        m_Status = 2;
    }

    private float Alpha
    {
        get
        {
            Graphic g = GetComponent<Graphic>();
            return g != null ? g.color.a : GetComponent<Renderer>().material.GetColor(m_ColorName).a;
        }
        set
        {
            Graphic g = GetComponent<Graphic>();
            if (g != null)
            {
                Color c = g.color;
                c.a = value;
                g.color = c;
            }
            else
            {
                Material m = GetComponent<Renderer>().material;
                Color c = m.GetColor(m_ColorName);
                c.a = value;
                m.SetColor(m_ColorName, c);
            }
        }
    }

    public override void OnUpdate()
    {
        if (m_Status == 1)
        {
            Alpha = Mathf.Min(Alpha + m_Speed, m_To);
            if (Alpha >= m_To)
            {
                m_Status = -1;
            }
        }
        else if (m_Status == 2)
        {
            Alpha = Mathf.Max(Alpha - m_Speed, 0);
            if (Alpha <= 0)
            {
                m_Status = -1;
                if (FadeoutFinishListener != null)
                {
                    FadeoutFinishListener(this);
                }
            }
        }
    }
}
