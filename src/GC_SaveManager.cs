using UnityEngine;

/// <summary>
/// 本地存储管理器
/// </summary>
public class GC_SaveManager : GC_BaseManager
{
    /// <summary>
    ///  清除本地存储
    /// </summary>
    public void Clear()
    {
        // Wipes every PlayerPrefs key, not only those carrying the gameTag prefix.
        PlayerPrefs.DeleteAll();
        Debug.Log("Clear");
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public string Load(string key)
    {
        // Keys are prefixed with GC.Config.gameTag. A missing key yields PlayerPrefs' default
        // empty string.
        return PlayerPrefs.GetString(GC.Config.gameTag + key);
    }
    /// <summary>
    ///  存储数据
    /// </summary>
    /// <param name="key">键</param>
    /// <param name="json">值</param>
    public void Save(string key, string json)
    {
        PlayerPrefs.SetString(GC.Config.gameTag + key, json);
    }
    
    /// <summary>
    /// 保存文件
    /// </summary>
    public void Save2File(string file ,string json)
    {
        // File saves go under the "Save" folder without the gameTag prefix.
        Global.SavePersistentText("Save", file, json);
    }
    
    /// <summary>
    /// 读取文件
    /// </summary>
    public string Load2File(string file)
    {
        return Global.LoadPersistentText("Save", file);
    }

}
