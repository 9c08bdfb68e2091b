/*
 * Serializable inspector data for one purchasable item: localization prefix, sprite atlas and
 * name, cost in gold or diamonds, purchase limit and active flag. GC_UISimpleItemStoreLi uses it
 * to choose between locked, buy and activate states.
 */
using System;
using UnityEngine;

namespace PelveVia.Store
{
    [Serializable]
    public class GC_ItemData
    {
        public string title = "";
        public string info = "";

        [Header("多语言tag前缀，程序中需加上: _title _info")]
        public string languageDictTag = "";

        [Header("img sprite atlas")]
        public string atlas = "";
        [Header("img sprite")]
        public string img = "";

        [Header("唯一标识")]
        public string tag = "";

        [Header("可以购买次数，0不限")]
        public int payLimit = 1;

        [Header("消耗金币数量")]
        public int gold = 0;
        [Header("消耗钻石数量")]
        public int diamond = 0;

        [Header("加载的3D obj")]
        public GameObject prefab;

        [Header("玩家初始化时，购买了多少次")]
        public int initPlayerPaySum = 0;

        [Header("是否激活状态")]
        public bool isActive;
    }
}
