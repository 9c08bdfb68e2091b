using System;
using UnityEngine;

[Serializable]
public class GameConfig
{
    /// <summary>
    /// 竞速模式游戏时长。
    /// </summary>
    public float arenaModeTotalTime = 60;

    /// <summary>
    /// 评奖奖励——秒。
    /// </summary>
    public float gradedAwardTime = 3;

    /// <summary>
    /// 游戏中的场景名。
    /// </summary>
    public string activeScenery = "Scenery1";
}
