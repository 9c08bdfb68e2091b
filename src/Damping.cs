using UnityEngine;

/// <summary>
/// Springs the object's scale towards a target.
/// </summary>
public class Damping : GC_Entity
{
    public float spring = 0.1f;

    public float friction = 0.8f;

    private Vector3 m_ScaleTo;

    private Vector3 m_Speed;

    private bool m_IsActive;

    public void SetScaleTo(float scale)
    {
        m_ScaleTo = Vector3.one * scale;
        m_IsActive = true;
    }

    public override void OnUpdate()
    {
        if (m_IsActive)
        {
            // The spring pulls by the gap, friction slows it down.
            m_Speed += (m_ScaleTo - T.localScale) * spring;
            m_Speed *= friction;
            T.localScale += m_Speed;
        }
    }
}
