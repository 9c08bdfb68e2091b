/*
 * Serializable containers so prefabs can be set up in the Unity inspector: a GC_PrefabGroup holds
 * titled, tagged GC_Prefab entries, and each entry pairs one GameObject prefab with its own title
 * and tag.
 */
using UnityEngine;
using PelveVia;

namespace PelveVia.Prefab {
    [System.Serializable]
    public class GC_PrefabGroup {
        /// <summary> 对象 </summary>
        public GC_Prefab[] prefabs;
        /// <summary> 名称 </summary>
        public string title = "";
        /// <summary> 唯一标识 </summary>
        public string tag = "";
    }

    [System.Serializable]
    public class GC_Prefab {
        /// <summary> 对象 </summary>
        public GameObject prefab;
        /// <summary> 名称 </summary>
        public string title = "";
        /// <summary> 唯一标识 </summary>
        public string tag = "";
    }
}
