/*
 * Caches the TrailRenderer on its own object once, in Awake, and hands it out read-only through
 * Trail.
 */
using UnityEngine;

/// <summary>
/// The knife's trail line.
/// </summary>
public class CardTrail : GC_Entity
{
    private TrailRenderer m_Trail;

    public override void Awake()
    {
        base.Awake();
        m_Trail = GetComponent<TrailRenderer>();
    }

    public TrailRenderer Trail
    {
        get { return m_Trail; }
    }
}
