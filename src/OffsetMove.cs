/*
 * Scrolls a texture offset on this object's renderer material every update. The offset's speed
 * itself grows by a constant per-update acceleration, so the scroll can speed up or slow down over
 * time.
 */
using UnityEngine;

public class OffsetMove : GC_Entity
{    
    public Vector2 speed;
    public Vector2 speedA;
    public string offsetName = "main";

    private Vector2 m_Pos;

    private  bool  m_IsMain = true;

    void Start ()
    {
        // Any name other than "main" is treated as a shader texture property and read and written
        // by name.
        if (offsetName != "main")
            m_IsMain = false;

        if (m_IsMain)
        {
            m_Pos = T.GetComponent<Renderer>().material.mainTextureOffset;
        }
        else
        {
            m_Pos = T.GetComponent<Renderer>().material.GetTextureOffset(offsetName);
            
        }
    }
	
	public override void  OnUpdate ()
    {
        // Position moves before speed changes. For example, with speed (0.01,0) and speedA
        // (0.001,0), the x offset becomes 0.01, then 0.021, then 0.033.
        m_Pos += speed;
        speed += speedA;
        if (m_IsMain)
        {
            T.GetComponent<Renderer>().material.mainTextureOffset = m_Pos;
        }
        else
        {                     
            T.GetComponent<Renderer>().material.SetTextureOffset(offsetName, m_Pos);
          
        }      
    }
}
