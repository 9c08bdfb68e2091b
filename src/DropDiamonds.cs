/*
 * Spawns copies of diamondPrefab as children of this object at random spots and spins the whole
 * group about its Y axis on every game update, so the diamonds turn with it. Start drops autoDrop
 * diamonds when that is above zero. AddDiamond can be called again later, and Total keeps the
 * running count of every diamond it has added.
 */
using System;
using UnityEngine;

public class DropDiamonds : GameEntity
{
    public GameObject    diamondPrefab;
    public int    autoDrop;

    private float    m_Size = 2.0f;
    private Vector3    m_RoSpeed = new Vector3(0, 30, 0);
    private int    m_Total;

    private void Start()
    {
        if (this.autoDrop > 0)
            this.AddDiamond(this.autoDrop);
    }
    /// <summary>
    /// Moves four children named "1" to "4" to the sides of a square at height 25, each m_Size from
    /// the centre: with Size 1.5 they sit at x or z of ±1.5. Each child must exist, as Find's
    /// result is used without a check.
    /// </summary>
    public float Size
    {
        set
        {
            this.m_Size = value;
            this.T.Find("1").localPosition = new Vector3(-this.m_Size, 25.0f, 0);
            this.T.Find("2").localPosition = new Vector3(0, 25f, this.m_Size);
            this.T.Find("3").localPosition = new Vector3(this.m_Size, 25f, 0);
            this.T.Find("4").localPosition = new Vector3(0, 25f, -this.m_Size);
        }
    }
    public int Total
    {
        get
        {
            return this.m_Total;
        }
        set
        {
            this.m_Total = value;
        }
    }

    /// <summary>
    /// 随机增加钻石
    /// </summary>
    public void AddDiamond(int num)
    {
        Vector3 pos;
        Transform diamond;

        // At most 50 are spawned per call, and only the capped number is added to m_Total:
        // AddDiamond(80) adds 50.
        if (num > 50)
            num = 50;
        for (int i = 0; i < num; i++)
        {
            pos = Vector3.zero;
            // x and z fall in [-m_Size/2, m_Size/2), which is -1 to 1 with the default size 2, and
            // y lies between 5 and 35 above the parent.
            pos.x = UnityEngine.Random.value * this.m_Size - this.m_Size/2.0f;
            pos.z = UnityEngine.Random.value * this.m_Size - this.m_Size / 2.0f;
            pos.y = 5.0f+UnityEngine.Random.value * 30.0f;
            diamond = GameObject.Instantiate(
                this.diamondPrefab, 
                Vector3.zero, 
                new Quaternion()).transform;
            // worldPositionStays is false, so the position, rotation and scale set next are taken
            // relative to this spinning parent.
            diamond.SetParent(this.T, false);
            diamond.localPosition = pos;
            diamond.localRotation = new Quaternion(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
            // Multiplies the prefab's own scale by a factor from 0.25 to 1.
            diamond.localScale = diamond.localScale * (UnityEngine.Random.value * 0.75f + 0.25f);

        }
        this.m_Total += num;
    }
    public override void OnGameUpdate()
    {
        // m_RoSpeed times the frame time gives 30 degrees per second about Y, whatever the frame
        // rate.
        this.T.Rotate(this.m_RoSpeed * Time.deltaTime);
    }

}
