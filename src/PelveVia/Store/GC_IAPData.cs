/*
 * Serializable inspector data for one in-app purchase: its IDs, localization prefix, price,
 * display prefab, purchase limit, and the gold and diamonds it grants. GC_UISimpleIAPStoreLi reads
 * it to render a store entry.
 */
using System;
using UnityEngine;

namespace PelveVia.Store
{
    [Serializable]
    public class GC_IAPData
    {
        public string title = "";
        [Header("唯一ID标识(与unityIAP插件id统一)")]
        public string ID = "";

        [Header("appstoreIAPID")]
        public string appstoreIAPID = "";

        [Header("多语言前缀，程序中自动加上 _title _description")]
        public string dictPrefixTag = "";
        [Header("价格")]
        public int price = 1;
        [Header("加载的3D obj")]
        public GameObject prefab;

        [Header("购买次数限制")]
        public int payLimit = 0;

        [Header("获得金币数量")]
        public int gold = 0;
        [Header("获得钻石数量")]
        public int diamond = 0;
    }
}
