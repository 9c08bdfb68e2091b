/*
 * Blinks the child "Collider" on a countdown of game updates: on when the count reaches 5, off at
 * 0, where it restarts at 10, so on for 5 updates of every 10.
 */
using UnityEngine;

public class KnifeDummy : GameEntity
{
    private GameObject          m_Collider;
	private int                 m_Count = 5;

    public override void Awake()
    {
        base.Awake();
        m_Collider              = T.Find("Collider").gameObject;
    }

    public override void OnGameUpdate()
    {
        m_Count--;
        if (m_Count == 5)
        {
            m_Collider.SetActive(true);
        }
        else if (m_Count == 0)
        {
            m_Collider.SetActive(false);
            m_Count = 10;
        }
    }
};
