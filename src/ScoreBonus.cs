/*
 * Scores the end of a game from a list of bonus entries. Awake fills each entry's title and info
 * from a text file. Check tests each entry against the current game data, drops the free entries
 * once more than two entries are unlocked, and returns the unlocked indices ordered from
 * difficulty 5 down to 1. Score adds the multipliers of the unlocked entries and scales the sum by
 * a power of two. The scoreboard calls Check before reading Score, because Score depends on the
 * unlock state that Check leaves behind.
 */
using UnityEngine;

using UnityEngine.UI;
using PelveVia;

public class ScoreBonus : MonoBehaviour {

    public ScoreBonusLi[] bonus;

    /// <summary>
    /// Rebuilt on each Check.
    /// </summary>
    private int[] m_UnlockBonusID;

    private bool m_IsLoadOk;
    /// <summary>
    /// The flag keeps the text from being applied twice if Awake runs again.
    /// </summary>
    private void Awake()
    {
        if (!m_IsLoadOk)
        {
            m_IsLoadOk = true;
            // Line endings are normalized so CRLF, CR and LF files all split the same way.
            string[] strs = Global.LoadTxt("Score_Bonus.txt", true).Replace("\r\n", "\n").Replace("\r", "\n").Split('\n');
            int max = bonus.Length;
            for (int i = 0; i < max; i++)
            {
                bonus[i].title = strs[i*2];
                bonus[i].info = strs[i*2 + 1];
            }
        }
    }

    /// <summary>
    /// Returns indices into bonus, for example {3, 0, 5} when entry 3 has difficulty 5, entry 0
    /// difficulty 4 and entry 5 difficulty 2.
    /// </summary>
    public int[] Check()
    {
        int unlockSum = 0;
        int freeSum = 0;
        int max = bonus.Length;
        for (int i = 0; i < max; i++)
        {
            // Re-evaluates every entry against the current game data before counting.
            bonus[i].Check();
            if (bonus[i].IsUnlock)
            {
                unlockSum++;
                if (bonus[i].isFree)
                {
                    freeSum++;
                }
            }
        }

        // With three or more unlocks the free entries are locked and no longer counted: 4 unlocked
        // with 1 free leaves 3.
        if (unlockSum > 2)
        {
            unlockSum -= freeSum;
            for (int i = 0; i < max; i++)
            {
                if (bonus[i].isFree)
                {
                    bonus[i].Lock();
                }
            }
        }

        // j2 is the next write position in the result array.
        int j2 = 0;
        m_UnlockBonusID = new int[unlockSum];
        // Difficulties are scanned from 5 down to 1. Locked entries report -1 and never match, and
        // ties keep array order.
        for (int j = 5; j > 0; j--)
        {
            for (int i = 0; i < max; i++)
            {
                if (bonus[i].GetFinalDifficult() == j)
                {
                    m_UnlockBonusID[j2] = i;
                    j2++;
                }
            }
        }

        return m_UnlockBonusID;
    }

    //! score访问器
    public float Score
    {
        // Recomputed on every read from the current unlock state, so Check should run first.
        get
        {
            float s = 0;
            int max = bonus.Length;
            for (int i = 0; i < max; i++)
            {
                if (bonus[i].IsUnlock)
                {
                    s += bonus[i].GetFinalScoreX();
                }
            }

            // The sum is doubled unlockNthPower times: multipliers 2 and 3 with power 3 give 5 × 8
            // = 40.
            return s * Mathf.Pow(2, GameData.Data.Now.unlockNthPower);
        }
    }

}

/// <summary>
/// One bonus rule. conditions, difficult and scoreX are parallel arrays indexed by the matched
/// level.
/// </summary>
[System.Serializable]
public class ScoreBonusLi
{
    //用于加载
    public int index;
    /// <summary>
    /// Free entries are locked by ScoreBonus.Check once more than two entries unlock.
    /// </summary>
    public bool isFree;

    //条件
    public float[] conditions;
    //难度
    public float[] difficult;
    //得分倍数
    public float[] scoreX;

    public string title = "";
    public string info = "";

    public string conditionKey = "";
    public GameMode gameMode = GameMode.Crazy2048;
    public ConditionType conditionType = ConditionType.GT;

    //-1表示没有解锁
    private int m_UnlockDifficultI = -1;

    /// <summary>
    /// Set only by Check or Lock, and read by ScoreBonus and the scoreboard row.
    /// </summary>
    private bool m_IsUnlock;

    /// <summary>
    /// Resets the state first, so a value that no longer meets any condition leaves the entry
    /// locked.
    /// </summary>
    public void Check()
    {
        m_UnlockDifficultI = -1;
        m_IsUnlock = false;

        // The compared value is read from the current game data by conditionKey.
        float v = GameData.Data.Now.GetValue(conditionKey);
        // The first condition met in array order wins: with GT and conditions {1000, 500, 100}, a
        // value of 600 selects level 1.
        for (int i = 0; i < conditions.Length; i++)
        {
            if (conditionType == ConditionType.GT)
            {
                if (v >= conditions[i])
                {
                    m_UnlockDifficultI = i;
                    break;
                }
            }
            else if (conditionType == ConditionType.LT)
            {
                if (v <= conditions[i])
                {
                    m_UnlockDifficultI = i;
                    break;
                }
            }
        }

        // Any matched level unlocks the entry.
        if (m_UnlockDifficultI >= 0)
        {
            m_IsUnlock = true;
        }
    }

    public bool IsUnlock
    {
        get { return m_IsUnlock; }
        set { m_IsUnlock = value; }
    }

    /// <summary>
    /// Moves the level below zero, so the getters below return -1 and 0 and Check's ordering skips
    /// the entry.
    /// </summary>
    public void Lock()
    {
        IsUnlock = false;
        m_UnlockDifficultI = -999;
    }

    /// <summary>
    /// Appends the level in rich text, for example "Title
    /// &lt;size=16&gt;&lt;b&gt;Lv3&lt;/b&gt;&lt;/size&gt;".
    /// </summary>
    public string GetFinalTitle()
    {
        return title + " <size=16><b>Lv" + GetFinalDifficult() + "</b></size>";
    }

    public string GetFinalInfo()
    {
        // Replaces the [c] placeholder with the matched threshold in bold red, such as 500.
        return info.Replace("[c]","<color=#cc0000><b>" + conditions[m_UnlockDifficultI] + "</b></color>");
    }

    /// <summary>
    /// Returns -1 while locked; otherwise returns the difficulty for the matched level cast to int.
    /// </summary>
    public int GetFinalDifficult()
    {
        int d = -1;

        if (m_UnlockDifficultI >= 0)
        {
            d = (int)difficult[m_UnlockDifficultI];
        }
        return d;
    }

    /// <summary>
    /// A locked entry contributes 0 to the total.
    /// </summary>
    public float GetFinalScoreX()
    {
        float s = 0f;

        if (m_UnlockDifficultI >= 0)
        {
            s = scoreX[m_UnlockDifficultI];
        }
        return s;
    }
}
