/*
 * Holds all game data in one static instance: lifetime stats and config, which are kept between
 * sessions, and the current round. Init loads an AES-encrypted JSON save through GC.Save, so GC
 * must be initialized first. It copies back only Stat and Config and starts a new round. Save
 * serializes the whole object, the current round included, encrypts it and writes it under the
 * same key.
 */
using UnityEngine;

/// <summary>
/// 游戏数据
/// </summary>
[System.Serializable]
public class GameData
{
    /// <summary>
    /// 保存别名
    /// </summary>
    private string m_SaveKey = "gameData_save";

    private static GameData m_GameData;

    [SerializeField]
    private GameStat m_Stat;

    [SerializeField]
    private GameRoundData m_Now;

    [SerializeField]
    private GameConfig m_Config;

    public static GameData Data { get { return m_GameData; } private set { m_GameData = value; } }

    public static void Init()
    {
        Data = new GameData();

        string save = GC.Save.Load(Data.m_SaveKey);
        // An empty string means no save exists, and fresh stats and config are created.
        if (save != "")
        {
            GameData loadData = JsonUtility.FromJson<GameData>(GC_Utility.Aes.De(save, Data.SaveKey));

            Data.Stat = loadData.Stat;
            Data.Config = loadData.Config;

            // The arena time is reset to 60 on every load, whatever value was saved.
            Data.Config.arenaModeTotalTime = 60;
        }
        else
        {
            Data.Stat = new GameStat();
            Data.Stat.Init();
            Data.Config = new GameConfig();

        }

        // A saved round is never restored; each session starts with a new round.
        Data.Now = new GameRoundData();
    }

    #region 数据层级
    /// <summary>
    /// 一次游戏数据
    /// </summary>
    public GameRoundData Now
    {
        get { return m_Now; }
        set { m_Now = value; }
    }

    /// <summary>
    /// 游戏统计数据
    /// </summary>
    public GameStat Stat
    {
        get { return m_Stat; }
        set { m_Stat = value; }
    }

    /// <summary>
    /// 游戏设置
    /// </summary>
    public GameConfig Config
    {
        get { return m_Config; }
        set { m_Config = value; }
    }
    #endregion

    public void NewGame()
    {
        // Creates a new round object instead of clearing the old one. GameRoundData.NewGame then
        // stamps the start time and copies arenaModeTotalTime into time and timeLimit.
        Now = new GameRoundData();
        Now.NewGame();
    }


    /// <summary>
    /// 游戏数据存档
    /// </summary>
    public void Save()
    {
        string save = GC_Utility.Aes.En(JsonUtility.ToJson(this), m_SaveKey);
        GC.Save.Save(m_SaveKey, save);
    }

    /// <summary>
    /// 保存键名
    /// </summary>
    public string SaveKey { get { return m_SaveKey; } }
}
