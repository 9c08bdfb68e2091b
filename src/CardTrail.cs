using UnityEngine;

/// <summary>
/// The knife's trail line.
/// </summary>
public class CardTrail : GC_Entity
{
    private TrailRenderer m_Trail;

    public TrailRenderer Trail
    {
        get { return m_Trail; }
    }
}
