/*
 * Data shapes for a ranking reply. RankingData carries the player's own entry, one page of entries
 * and the total entry count used for paging. RankingDataLi is a single row as read by
 * GC_UIRankingLi, and a row left at its defaults shows ranking 1 and country "Unknown".
 */
using System;
using UnityEngine;

namespace PelveVia.Rank {
    
    [Serializable]
    public class RankingData {
        /// <summary>
        /// 不要访问密钥~
        /// </summary>
        public bool noAccessToken = false;

        /// <summary>
        /// 我的排名信息
        /// </summary>
        public RankingDataLi myRanking = null;

        /// <summary>
        /// 排行信息列表
        /// </summary>
        public RankingDataLi[] list = null;

        /// <summary>
        /// 排行信息列表的总数，用于分页
        /// </summary>
        public int totalCount = 1;
    }

    //每条排行的数据
    [Serializable]
    public class RankingDataLi {

        //排名序号
        public int sn = 0;

        //账户ID
        public int accountId = 0;

        //得分
        public int result = 0;

        //性别 0 女，1 男 -1 保密
        public int sex = -1;

        //账户名
        public string account = "";

        //玩家昵称
        public string nickName = "";

        //国家地区
        public string countryId = "Unknown";

        //排名
        public int ranking = 1;
    }

}
