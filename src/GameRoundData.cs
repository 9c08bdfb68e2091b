using UnityEngine;
using PelveVia;

/// <summary>
/// 游戏数据
/// </summary>
[System.Serializable]
public class GameRoundData
{
    #region 常规统计

    #region 卡牌统计

    /// <summary>
    ///各等级切割数量
    /// </summary>
    public float[] cutGradedStat = new float[5];

    /// <summary>
    /// 各数值累加和累减次数 <para> 次数为 2^(i) </para>
    /// </summary>
    public float[] cutDigitStat = new float[30];

    /// <summary>
    /// 各数值切割数量（按品级分级）
    /// </summary>
    public float[] cutDigitStat_Graded = new float[30];

    /// <summary>
    /// 解锁各数值时间
    /// </summary>
    public float[] unlockDigitTime = new float[30] { 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999, 999 };

    #endregion


    /// <summary>
    /// 当前分数
    /// </summary>
    public float score;


    /// <summary>
    /// 时间开始
    /// </summary>
    public float timeBegin;

    /// <summary>
    /// 切割总量
    /// </summary>
    public float cutTotal;

    /// <summary>
    /// 切割数字总量
    /// </summary>
    public float cutDigitTotal;

    /// <summary>
    /// 切割附属卡牌总量
    /// </summary>
    public float cutDebuffTotal;

    /// <summary>
    /// 切割附属卡牌总量
    /// </summary>
    public float cutBuffTotal;

    /// <summary>
    /// 逃跑卡数目
    /// </summary>
    public float escapeTotal;

    /// <summary>
    /// 扣分值
    /// </summary>
    public float deductScore;



    /// <summary>
    /// 最小切割区域
    /// </summary>
    public float minCutAreaX = 999;

    /// <summary>
    /// 累计切割时间
    /// </summary>
    public float timeAwardStat;

    /// <summary>
    /// 累计刀光次数
    /// </summary>
    public float brandish;

    /// <summary>
    /// 最小解锁3级卡时长
    /// </summary>
    public float minUnlock3Lv_time = 999;

    /// <summary>
    /// 最小收藏3级卡时长
    /// </summary>
    public float minGraded3Card_time = 999;

    /// <summary>
    /// 切割奖励卡总量
    /// </summary>
    public float countdown_CutCardTotal;

    /// <summary>
    /// 解锁总次数
    /// </summary>
    public float countdown_UnlockSum;

    /// <summary>
    /// 自身的2048幂值
    /// </summary>
    public float unlockNthPower = 3;


    /// <summary>
    /// 疯狂模式：卡片命中数
    /// </summary>
    public float crazyCardHits;

    /// <summary>
    /// 疯狂模式：卡片命中得分
    /// </summary>
    public float crazyCardScore;

    /// <summary>
    /// 疯狂模式：连击得分
    /// </summary>
    public float maxACardScore;

    /// <summary>
    /// 疯狂模式：最大连击次数
    /// </summary>
    public float aCutMax;
    #endregion



    /// <summary>
    /// 剩余时间
    /// </summary>
    public float time = 60;

    /// <summary>
    /// 界面显示的总时间
    /// </summary>
    public float timeLimit = 60;

    /// <summary>
    /// 游戏开始事件标记
    /// </summary>
    public void NewGame()
    {
        timeBegin = Time.time;
        // Both remaining time and the displayed limit start from the configured arena time, which
        // is 60 after a load.
        timeLimit = time = GameData.Data.Config.arenaModeTotalTime;
    }


    /// <summary>
    /// 统计
    /// </summary>
    public void Stat()
    {
        // 最小 3级解锁时间 的统计
        float min = 999;
        // Finds the shortest time to climb 3 powers, from i to i+3, for i from 4 up to 26. Pairs
        // where i+3 is still at 999 are skipped. With none, the result stays 999.
        for (int i = 4, max = unlockDigitTime.Length - 3; i < max; i++)
        {
            if (unlockDigitTime[i + 3] < 900)
            {
                float difference = unlockDigitTime[i + 3] - unlockDigitTime[i];
                if (min > difference)
                {
                    min = difference;
                }
            }
        }
        minUnlock3Lv_time = min;
    }

    /// <summary>
    /// 统计痕迹
    /// </summary>
    /// <returns></returns>
    public string Trace()
    {
        string str = "";
        // Lists every public field through reflection. The four array fields are written out
        // element by element with rich-text bold tags.
        System.Reflection.FieldInfo[] fields = typeof(GameRoundData).GetFields();   // 得到类的所有字段
        foreach (var f in fields)
        {
            if (f.Name == "cutGradedStat" || f.Name == "cutDigitStat" || f.Name == "cutDigitStat_Graded" || f.Name == "unlockDigitTime")
            {
                float[] values = f.GetValue(this) as float[];
                int len = values.Length;
                string arrayStr = f.Name + ": [ <b>";
                for (int i = 0; i < len; i++)
                {
                    arrayStr += values[i] + ",";
                }
                arrayStr += "</b> ]\n";
                str += arrayStr;
            }
            else
            {
                str = str + (f.Name + ": <b>" + f.GetValue(this) + "</b>\n");
            }
        }
        //输出
        Debug.Log(str);
        return str;
    }

    /// <summary>
    /// 根据 key 获取统计数据
    /// </summary>
    /// <param name="key"> 数据key </param>
    /// <returns></returns>
    public float GetValue(string key)
    {
        // The key is either a field name, e.g. "score", or "arrayField|index", e.g.
        // "cutDigitStat|5". An unknown field name or a non-float field throws.
        string[] keys = key.Split('|');
        float r = -1;
        if (keys.Length <= 1)
        {
            r = (float)typeof(GameRoundData).GetField(key).GetValue(this);
        }
        else
        {
            r = (typeof(GameRoundData).GetField(keys[0]).GetValue(this) as float[])[int.Parse(keys[1])];
        }
        return r;
    }

    /// <summary>
    /// 游戏总统计 增加分数
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public bool ScoreAdd(float v)
    {
        bool modify = false;
        score += v;
        // Returns true only when this round's score beats the stored best in Stat.Active, which it
        // updates at the same time.
        if (GameData.Data.Stat.Active.score < score)
        {
            GameData.Data.Stat.Active.score = score;
            modify = true;
        }
        return modify;
    }

    /// <summary>
    /// 2048幂值变化
    /// </summary>
    /// <param name="v"></param>
    public void NthPowerAdd(float v)
    {
        // Raises the round's unlocked power and keeps the best in Stat.Active. A negative v lowers
        // only the round value.
        unlockNthPower += v;
        if (GameData.Data.Stat.Active.unlockNthPower < unlockNthPower)
        {
            GameData.Data.Stat.Active.unlockNthPower = unlockNthPower;
        }
    }

}
