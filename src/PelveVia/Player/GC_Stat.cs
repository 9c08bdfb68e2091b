/*
 * Counts play statistics: Init stamps the first entry time once, and Run adds one to the entry
 * count and attaches a "Stat" helper object under the player. That helper's periodic
 * OnElapseUpdate calls Refresh to add play time. Run needs GC.Player.T to exist, and each call
 * creates another helper.
 */
using System;
using UnityEngine;

namespace PelveVia.Player {
    [Serializable]
    public class GC_Stat {
        //第一次进入游戏的时间
        public float firstEnterTime = 0;
        //进入游戏次数
        public int enterGame = 0;
        //游戏总时间（秒）
        public float playGameDuration = 0;

        GC_StatHelper m_Helper;

        public void Init() {
            if (firstEnterTime <= 0) {
                firstEnterTime = Global.NowSecond();
            }
        }

        public void Run() {
            enterGame += 1;
            m_Helper = new GameObject("Stat").AddComponent<GC_StatHelper>();
            m_Helper.T.SetParent(GC.Player.T, false);
            m_Helper.Stat = this;
        }

        public void Refresh() {
            // The 10 matches the ElapseTime that the helper sets in Awake, so the duration grows
            // in steps of 10.
            playGameDuration += 10;
        }
    }

    public class GC_StatHelper : GC_Entity {
        GC_Stat m_Stat;

        public override void Awake() {
            base.Awake();
            ElapseTime = 10;
        }

        public GC_Stat Stat { set { m_Stat = value; } }

        public override void OnElapseUpdate() {
            m_Stat.Refresh();
        }
    }
}
