/*
 * Holder that loads a prefab under itself from a path containing "Resources/". Awake destroys the
 * existing children. The Prefab getter loads on first access, using the part of the path after
 * "Resources/" up to the first dot.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.UI
{
    /// <summary>
    /// 预制面板载体
    /// </summary>
    public class GC_UIDummy : GC_Entity
    {

        /// <summary>
        /// 预制体路径
        /// </summary>
        public string path = "";

        private Transform m_Prefab;

        public override void Awake()
        {
            base.Awake();

            //加载时 清除所有已有预制体
            int len = T.childCount - 1;

            for (int i = len; i >= 0; i--)
            {
                if (T.GetChild(i) != m_Prefab)
                {
                    Destroy(T.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>
        /// 加载预制体
        /// </summary>
        private void LoadPrefab()
        {
            //读取预制体
            string[] str = Regex.Split(path, "Resources/", RegexOptions.IgnoreCase)[1].Split('.');
            //加载预制体
            m_Prefab = Global.G(str[0]).transform;
            // Passing false keeps the prefab's local layout relative to this holder rather than
            // its world placement.
            m_Prefab.SetParent( transform, false);
        }

        public GameObject Prefab
        {
            get
            {
                if (m_Prefab == null)
                {
                    LoadPrefab();
                }
                return m_Prefab.gameObject;
            }
        }

        public override void OnUpdate()
        {
        }
    }
}
