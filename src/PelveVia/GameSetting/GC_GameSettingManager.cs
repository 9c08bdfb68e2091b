/// Dependency
using UnityEngine;

namespace PelveVia.GameSetting
{
    public class GC_GameSettingManager : GC_BaseManager
    {
        #region 游戏设定相关
        /// <summary>
        /// Serialized so the settings can be seen in the editor; GC_Init replaces the value.
        /// </summary>
        [SerializeField]
        private GC_GameSetting m_GameSetting;

        // 主要UI
        private GC_UIGameSetting m_UI;


        #region 初始化

        public override void GC_Init()
        {
            // Requires GC.Save and GC.Config to be ready, because both the load and SaveTag use
            // them.
            string loadStr = GC.Save.Load(SaveTag);

            // 如果已有记录
            if (loadStr != "")
            {
                // 反序列化游戏设定
                m_GameSetting = JsonUtility.FromJson<GC_GameSetting>(loadStr);
            }
            else
            {
                // 新建游戏设定
                m_GameSetting = new GC_GameSetting();

                // 语言同步
                m_GameSetting.language = GC.Config.language[0].tag;
            }

            GC.Trace.Log("PelveViaFramework:Config <GameSetting> Init Success!");
        }
        #endregion


        #region 存档相关
        public void Save()
        {
            // Changes to Setting stay in memory until this writes them back under the same key
            // that GC_Init reads.
            string str = JsonUtility.ToJson(m_GameSetting);
            GC.Save.Save(SaveTag, str);
        }
        #endregion
        #region 属性

        /// <summary>
        /// <para> 存档标签 </para>
        /// </summary>
        private static string SaveTag
        {
            get
            {
                // The key is the config's gameTag followed by Setting, so games with different
                // tags keep separate settings.
                return GC.Config.gameTag + "Setting";
            }
        }


        /// <summary>
        /// 游戏设定
        /// </summary>
        public GC_GameSetting Setting { get { return m_GameSetting; } }
        #endregion

        #region 游戏设定 主要UI 管理
        /// <summary>
        /// 打开游戏设定管理器
        /// </summary>
        /// <returns></returns>
        public GC_UIGameSetting OpenUI()
        {
            if (m_UI == null)
            {
                // The form opens only once; later calls return the cached form.
                m_UI = GC.UI.Open("UI/Game Setting/UI Game Setting") as GC_UIGameSetting;
            }
            return m_UI;
        }
        
        /// <summary>
        /// 关闭游戏设定管理器
        /// </summary>
        public void CloseUI()
        {
            // m_UI keeps its reference after closing, so OpenUI and UI return that same reference
            // afterwards without opening the form again.
            GC.UI.FormClose(m_UI);
        }

        /// <summary>
        /// 游戏设定管理器
        /// </summary>
        public GC_UIGameSetting UI
        {
            get
            {
                if (m_UI == null)
                {
                    // Reading UI opens the form on first access.
                    OpenUI();
                }
                return m_UI;
            }
        }

        #endregion
        #endregion
    }
}
