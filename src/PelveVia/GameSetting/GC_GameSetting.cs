namespace PelveVia.GameSetting
{
    /// <summary>
    /// 游戏设置
    /// </summary>
    [System.Serializable]
    public class GC_GameSetting
    {
        /// <summary>
        /// 音效
        /// </summary>
        public bool soundEffect = true;

        /// <summary>
        /// 背景音乐
        /// </summary>
        public bool backgroundMusic = true;
        
        /// <summary>
        /// 语言
        /// </summary>
        public string language = "";
    }
}
