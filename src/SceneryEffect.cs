/*
 * Animates background scenery with a flashing point light and a drifting, spinning cylinder, all
 * timed in game updates. Start captures the home positions before Change picks the first drift
 * target.
 */
using UnityEngine;

public class SceneryEffect : GameEntity
{
    private Transform     m_PointLight;
    private Vector3       m_PointPosTo;
    private Vector3       m_PointInitPos;

    private Transform     m_Cylinder;
    private Vector3       m_RoSpeed;
    private Vector3       m_InitPos;
    private Vector3       m_PosTo;

    private int           m_PLCount = 100;
    private float         m_DampSpeed = 0.005f;
    private int           m_Count = 100;
    private int           m_WaitCount = 50;

    void Start()
    {

        m_PointLight               = T.Find("Point Light Move");
        m_Cylinder                 = T.Find("Cylinder");
        m_InitPos                  = m_Cylinder.localPosition;
        m_RoSpeed                  = new Vector3(0, 0, 3);
        m_PointPosTo               = m_PointLight.localPosition;
        m_PointInitPos             = m_PointPosTo;
        // Each flash restarts the light from its home x and y at z -100.
        m_PointInitPos.z           = -100;
        Change();
    }

    private void Change()
    {
        m_PosTo                     = m_InitPos;
        m_PosTo.x                   += Random.value * 10 - 5;
        m_PosTo.y                   += Random.value * 30 - 15;
        // Targets lie within ±5 in x and ±15 in y of the start and 30 to 80 units lower in z, and
        // the spin becomes -5 to 5 degrees per second.
        m_PosTo.z                   -= Random.value * 50 + 30;
        m_RoSpeed                   = new Vector3(0, 0, Random.value * 10 - 5);
        m_Count                     = Global.GetRndInt(600, 1000);
        m_WaitCount                 = Global.GetRndInt(100,250);
    }

    public override void OnGameUpdate()
    {
        //闪电
        m_PLCount--;
        // Each 300-update cycle eases the light 2% per update toward its home for 200 updates,
        // holds it for 99, then snaps it back to z -100; the first snap comes on the 100th update.
        if (m_PLCount < 100)
        {
            if (m_PLCount == 0)
            {
                m_PLCount = 300;
                m_PointLight.localPosition = m_PointInitPos;
            }
        }
        else
        {
            m_PointLight.localPosition = Vector3.Lerp(m_PointLight.localPosition, m_PointPosTo, 0.02f);
        }
        //自转
        m_Cylinder.Rotate(m_RoSpeed * Time.deltaTime);

        //阻尼移动
        m_Count--;
        if (m_Count == 0)
        {
            Change();
        }
        else if (m_Count > m_WaitCount)
        {
            // The cylinder eases 0.5% per update toward the target until m_WaitCount updates
            // remain, holds still for those, then picks a new target.
            m_Cylinder.localPosition =  Vector3.Lerp(m_Cylinder.localPosition, m_PosTo, m_DampSpeed);
        }
    }
}
