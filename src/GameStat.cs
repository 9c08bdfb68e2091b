/*
 * Holds one GameRoundData per game mode plus a play count. Init must run before Active returns
 * usable objects. Active picks the record for Game.Gm.Mode and returns null for any mode other
 * than Crazy2048 and RedBlackWar.
 */
using System;

/// <summary>
/// 游戏的统计信息。
/// </summary>
[Serializable]
public class GameStat
{
    /// <summary>
    /// 基本游戏——2048类消除。
    /// </summary>
    public GameRoundData stat_Crazy2048;

    /// <summary>
    /// 游戏——红黑大战。
    /// </summary>
    public GameRoundData stat_RedBlackWar;

    /// <summary>
    /// 游戏总数。
    /// </summary>
    public int playTotal;

    public void Init()
    {
        stat_Crazy2048 = new GameRoundData();
        stat_RedBlackWar = new GameRoundData();
    }

    /// <summary>
    /// 获取当前激活的数据的统计。
    /// </summary>
    public GameRoundData Active
    {
        get
        {
            GameRoundData re = null;
            if (Game.Gm.Mode == GameMode.Crazy2048)
            {
                re = stat_Crazy2048;
            }
            else if (Game.Gm.Mode == GameMode.RedBlackWar)
            {
                re = stat_RedBlackWar;
            }
            return re;
        }
    }
}
