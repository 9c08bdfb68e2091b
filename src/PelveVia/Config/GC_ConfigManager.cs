/*
 * Holds settings filled in from the Unity inspector. These cover the ranking entries, supported
 * languages, simple store and item data, frame rate, game identifiers, starting gold and diamonds,
 * and whether new users log in as guests. The scoreboard reads the first ranking entry's tag as
 * the key for local scores and submits online scores against that same entry.
 */
using PelveVia.Localization;

using PelveVia.Store;
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


namespace PelveVia.Config
{
    public class GC_ConfigManager : GC_BaseManager
    {
        /// <summary>
        /// Only the first entry is read by the scoreboard, so an empty array makes that lookup
        /// throw.
        /// </summary>
        [Header("游戏排行榜")]
        public GC_RankingData[] ranking;

        [Header("游戏支持语言，默认为[0]")]
        public LanguageData[] language;

        [Header("简单商店数据")]
        public GC_IAPData[] simpleIPAStoreData;

        [Header("简单道具商店数据")]
        public GC_ItemData[] simpleItemStoreData;

        ///////////////////////
        //! 下面是辅助的功能
        ///////////////////////

        [Header("游戏帧率")]
        public int targetFrameRate = 60;

        [Header("游戏唯一ID，用来与服务通讯")]
        public string gameID = "gameId";

        [Header("游戏唯一标签，用于存档等")]
        public string gameTag = "gameTag";

        [Header("游戏资源版本")]
        public string streamingAssetsVersion = "1.0";

        [Header("初始金币数量")]
        public int initGold = 1000;

        [Header("初始钻石数量")]
        public int initDiamond = 100;

        [Header("新用户自动注册guest")]
        public bool isGuestLogin = true;
    }
}
