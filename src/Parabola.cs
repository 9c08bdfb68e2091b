/*
 * Flies a UI element along a random parabolic arc in anchored coordinates, then deactivates it
 * once it falls far below.
 */
using UnityEngine;

public class Parabola : GameEntity
{
    private float m_SpeedX;
    private float m_SpeedY;
    private  Vector2 m_Pos  ;
    private float m_G = -0.2f;

    void Start ()
    {
         m_Pos = Vector2.zero;
        // x speed lies between -6 and 6 and clusters near zero; y speed lies between 4 and 8.
        m_SpeedX = (Random.value - Random.value) * 6f;
        m_SpeedY = Random.value * 4f + 4;
        GamePauseContinueToRun(5);
        m_Pos = RT.anchoredPosition;
    }
	
	public override void OnGameUpdate ()
    {
        m_Pos.x += m_SpeedX;
        m_Pos.y += m_SpeedY;
        // A y speed of 8 reaches its peak after 40 updates.
        m_SpeedY += m_G;
        RT.anchoredPosition = m_Pos;
        if (m_Pos.y < -1000)
            G.SetActive(false);
    }
}
