/*
 * Builds random display names. For the China language setting it loads five word lists once, then
 * joins an adjective, an X1 entry and either one SM entry or an X2 entry plus an X3 entry. Any
 * other language gets "player" followed by an eight-digit number and no adjective. Trace logs 100
 * samples in one message.
 */
using UnityEngine;

/// <summary>
/// 昵称生成器
/// </summary>
public class NicknameCreater
{
    // 中文名称格式：形容词 + 姓 + 名字
    // 中文常量
    private static string[] China_ADJ;
    private static string[] China_X1; // 姓/前1
    private static string[] China_X2; // 姓/人
    private static string[] China_X3; // 名字/后2
    private static string[] China_SM; // 姓名

    /// <summary>
    /// 随机名
    /// </summary>
    /// <returns></returns>
    public static string GetRndName()
    {
        string adj; // 形容词
        string uName; // 用户名

        // 初始化名称,使用随机数防止名字为空
        adj = "";
        // Random.Range with ints excludes the upper bound, so the number falls between 10000000
        // and 99999998.
        uName = "player" + Random.Range(10000000, 99999999);
        
        if (GC.GameSetting.Setting.language == "China")
        {
            // Only China_ADJ is checked, so all five arrays are loaded together on the first China
            // call and reused after that.
            if (China_ADJ == null)
            {
                // Adjectives are split one per line; the other lists are split on spaces.
                China_ADJ = Global.LoadTxt("China_Nickname_ADJ.txt", true).Split('\n');
                China_X1 = Global.LoadTxt("China_Nickname_X1.txt", true).Split(' ');
                China_X2 = Global.LoadTxt("China_Nickname_X2.txt", true).Split(' ');
                China_X3 = Global.LoadTxt("China_Nickname_X3.txt", true).Split(' ');
                China_SM = Global.LoadTxt("China_Nickname_SM.txt", true).Split(' ');
            }

            //----------------------------------------------------------
            // 获取形容词
            adj = China_ADJ[Random.Range(0, China_ADJ.Length)];

            //----------------------------------------------------------
            // 获取姓&名
            uName = China_X1[Global.GetRndInt(0, China_X1.Length, 1)];
            // 20%几率名字为3个字，80%几率名字为4个字
            if (Random.Range(0, 100) < 20)
            {
                uName += China_SM[Global.GetRndInt(0, China_SM.Length, 1)];
            }
            else
            {
                uName += China_X2[Global.GetRndInt(0, China_X2.Length, 1)];
                uName += China_X3[Global.GetRndInt(0, China_X3.Length, 1)];
            }
        }

        return adj + uName;
    }

    /// <summary>
    /// 测试
    /// </summary>
    public static void Trace()
    {
        var n = 100; // 生成名数量
        string txt = "";
        for(int i=0;i< n; i++)
        {
            txt +=  GetRndName() + "\n";
        }

        Debug.Log(txt);
    }
}
