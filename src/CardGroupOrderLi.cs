/*
 * Describes one card group to emit and tracks how many of its cards are still uncut. Init must run
 * first: it turns the space-separated tags string into FinalTags and resets total to the tag
 * count. The AliveCount countdown starts from that count, and CutACard reports when it reaches
 * zero. Appear and Sn are plain stored values.
 */
using UnityEngine;

public class CardGroupOrderLi : GameEntity
{
    
    
    private string[] m_TagsArr;

    public GameMode gameMode = GameMode.Crazy2048;
    public EmitterType emitterType = EmitterType.Bottom;

    public string tags = "";


    public int total;                                   //目标数量
    private int m_Sn;                                   //边界序号

    private int m_Appear;

    public int unlockNthPower = 2;                     //解锁最大牌权重
    public float duration = 3.0f;

    public float[] interval;
    public Vector3[] pos;
    public Vector3[] force;

    public Vector3 randomPos = new Vector3(0.2f, 0.2f, 0.2f);
    public Vector3 randomForce = new Vector3(0.1f, 0.1f, 0.1f);
    public Vector3 randomRotate = new Vector3(0.0f, 0.0f, 30.0f);
    
    public bool isNecessary;
    public bool isAllowBuffCard = true;
    public bool isAllowDebuffCard = true;

    public string remark = "";



    public void Init()
    {

        // With no tags, one "?" is built per card. For example, total 3 gives "? ? ?", which
        // splits into three entries. With explicit tags such as "a b", total becomes 2 whatever it
        // was set to. With total 0 and no tags, Split returns one empty entry, so total becomes 1.
        if (tags == "")
        {
            for (int i = 0; i < total; i++)
            {

                if (i == total - 1)
                    tags += "?";
                else
                    tags += "? ";

            }
        }


        m_TagsArr = tags.Split(' ');
        total = m_TagsArr.Length;

    }


    public int Appear
    {

        get { return m_Appear; }
        set { m_Appear = value; }

    }

    public int FinalTotal
    {

        get { return total; }

    }

    public string[] FinalTags
    {

        get { return m_TagsArr; }

    }

    public int Sn
    {

        get { return m_Sn; }
        set { m_Sn = value; }

    }

    /// <summary>
    /// -999 marks "not yet read". The first get copies FinalTotal, so Init should run before the
    /// countdown is used.
    /// </summary>
    int m_AliveCount = -999;
    public int AliveCount
    {

        get
        {

            if (m_AliveCount == -999)
                m_AliveCount = FinalTotal;

            return m_AliveCount;

        }
        set { m_AliveCount = value; }

    }



    /// <summary>
    /// Decrements the live count and returns true once it reaches zero or below. For example, with
    /// FinalTotal 2 the first call returns false and the second returns true.
    /// </summary>
    public bool CutACard()
    {

        bool isFinish = false;

        AliveCount--;

        if (AliveCount <= 0)
            isFinish = true;

        return isFinish;

    }


}
