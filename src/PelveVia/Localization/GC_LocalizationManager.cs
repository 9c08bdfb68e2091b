/*
 * Sets up localization at startup. It creates the current language object and then loads a
 * tag-to-text table from a single dictionary text file. GC_Dict keeps that table as an array with
 * one entry per line and looks a tag up with a linear search. It also loads itself on first use if
 * Load was never called, and it rewrites two inline markup forms before returning the text.
 */
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


namespace PelveVia.Localization
{
    public class GC_LocalizationManager : GC_BaseManager
    {
        private GC_Dict m_Dict;

        private GC_Language m_Language;

        /// <summary>
        /// Language is initialized before the dictionary, and both exist before the success message
        /// is logged.
        /// </summary>
        override public void GC_Init()
        {
            base.GC_Init();

            m_Language = new GC_Language();
            m_Language.Init();

            m_Dict = new GC_Dict();
            m_Dict.Load(); //默认加载了英语，换语言目前设计为重启应用

            GC.Trace.Log("PelveViaFramework:Runtime <Localization> Init Success!");
        }

        public GC_Language Language
        {
            get { return m_Language; }
        }

        public GC_Dict Dict
        {
            get { return m_Dict; }
        }
    }

    /// <summary>
    /// 目前处理的方式是GC_Dict管理当前语言，将dict.txt做成一个大字典
    /// 缺点是，所有语言集合到一起
    /// 优点是便于导入导出
    /// Unity在外部表格里面设置{0}{1}{2}{3}......然后导入导出即可
    /// 
    /// 当然这种方式并不是最好的
    /// 也可能出现查询字典时间过长的问题
    /// </summary>
    public class GC_Dict
    {
        /// <summary>
        /// One entry per line of Dict/Dict.txt, in file order; null until Load runs.
        /// </summary>
        private GC_DictLi[] m_Dicts;

        /// <summary>
        /// The parameter is not read by this method; every call reads the same file and replaces
        /// the whole table.
        /// </summary>
        public void Load(string c = "Language_English")
        {
            // Each line, including a trailing empty one, becomes an entry parsed by
            // GC_DictLi.Init.
            string[] strs = Global.LoadTxt("Dict/Dict.txt", true).Split('\n');
            int max = strs.Length;
            m_Dicts = new GC_DictLi[max];

            for (int i = 0; i < max; i++)
            {
                GC_DictLi dl = new GC_DictLi();
                dl.Init(strs[i]);

                m_Dicts[i] = dl;
            }
        }

        /// <summary>
        /// Search is linear and the first entry whose tag matches wins.
        /// </summary>
        public string GetDictByTag(string _tag)
        {
            if (m_Dicts == null)
            {
                Load(); //默认加载了英语，换语言目前设计为重启应用
            }

            // Returned when no entry matches the tag, after the same replacements.
            string str = "word";
            for (int i = 0, imax = m_Dicts.Length; i < imax; i++)
            {
                if (m_Dicts[i].tag == _tag)
                {
                    str = m_Dicts[i].title;
                    break;
                }
            }

            //做转义操作
            str = str.Replace("<br>", "\n");
            // <br> becomes a newline, and "<color=" gains a "#", so dictionary text written as
            // <color=cc0000> becomes <color=#cc0000>.
            str = str.Replace("<color=", "<color=#");
            return str;
        }
    }
}
