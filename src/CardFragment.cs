using UnityEngine;

/// <summary>
/// One flying piece of a burst card; reports when it is removed.
/// </summary>
public class CardFragment : GameEntity
{
    public delegate void CardFragmentEventHandler(CardFragment e);
    public event CardFragmentEventHandler FragmentDelListener;

    private Vector3 m_SpeedScale;
    private Material m_FragmentSharedMaterial;

    public Vector3 SpeedScale
    {
        set { m_SpeedScale = value; }
    }

    public Material FragmentSharedMaterial
    {
        set { m_FragmentSharedMaterial = value; }
    }

    public void ActiveGraded(GameObject particle, Color color)
    {
    }
}
