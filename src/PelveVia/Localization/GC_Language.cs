namespace PelveVia.Localization
{
    public class GC_Language
    {
        /// <summary>
        /// Tag and id only change together, in the ActiveLanguageTag setter.
        /// </summary>
        private string m_ActiveTag = "China"; // default China
        private int m_ActiveTagID = 0;

        /// <summary>
        /// Init
        /// Q：Why we need to get data by the Gt.Language.LanguageTags?
        /// A：Because the order of the secondary tag in the file cannot be guaranteed. Default order: China and English
        /// </summary>
        public void Init()
        {
            string tag = GC.Config.language[0].tag; // default China
            // With no saved setting, the first configured language is used.
            if (GC.GameSetting.Setting.language != "")
            {
                tag = GC.GameSetting.Setting.language;
            }
            // A tag not found in the config leaves the previous tag and id unchanged.
            ActiveLanguageTag = tag;
        }

        /// <summary>
        /// Language data
        /// </summary>
        public LanguageData[] LanguageData
        {
            get { return GC.Config.language; }
        }

        /// <summary>
        /// 获取支持的语言标题，用于将设置菜单项
        /// </summary>
        public string[] LanguageTitles
        {
            get
            {
                // Titles keep config order, so the index of a title equals its ActiveLanguageId.
                var array = new string[this.LanguageData.Length];
                for (int i = 0; i < this.LanguageData.Length; i++)
                {
                    array[i] = this.LanguageData[i].title;
                }
                return array;
            }
        }

        /// <summary>
        /// 激活语言的编号
        /// </summary>
        public int ActiveLanguageId
        {
            get { return m_ActiveTagID; }
        }

        /// <summary>
        /// 激活语言标签
        /// </summary>
        public string ActiveLanguageTag
        {
            get { return m_ActiveTag; }
            set 
            {
                var len = this.LanguageData.Length;
                for (int i = 0; i < len; i++)
                {
                    // If tags repeat, the first match wins.
                    if (this.LanguageData[i].tag == value)
                    {
                        m_ActiveTag = this.LanguageData[i].tag;
                        m_ActiveTagID = i;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// 激活语言标题
        /// </summary>
        public string ActiveLanguageTitle
        {
            // Indexes by the stored id, so the config array must still hold that entry.
            get { return this.LanguageData[m_ActiveTagID].title; }
        }



    }


}
