/*
 * Moves the object off to x 9999 once a countdown of game updates hits exactly zero; Active
 * restarts it at 20, and past zero nothing more happens.
 */
using UnityEngine;

public class KnifeCollider : GameEntity {

    private int     m_Life = 10;

	public void Active()
    {
        m_Life      = 20;
    }

    private void Del()
    {
        T.position   = new Vector3(9999, 0,0);
    }

    public override void OnGameUpdate()
    {
        m_Life--;
        if (m_Life == 0)
        {
            Del();
        }
    }
}
