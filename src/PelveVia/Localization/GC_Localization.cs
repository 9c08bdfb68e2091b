/*
 * Localization component, requiring DontDestroy, holding an inspector-set array of language
 * entries.
 */
using UnityEngine;

namespace PelveVia.Localization
{
    /// <summary>
    /// 本地化
    /// </summary>
    [RequireComponent(typeof(DontDestroy))]
    public class GC_Localization : GC_Entity
    {
        public LanguageData[] langData;


    }
}
