/*
 * Keeps one LocalScore object of per-ranking score lists and stores it as JSON under a fixed save
 * key. GC_Init restores it at startup. SetScore records a score and writes the whole object
 * straight back. OpenUI opens the top-100 form for one ranking tag and passes it the player's
 * score so the matching row can be highlighted.
 */
using PelveVia;

using UnityEngine;


using UnityEngine.UI;


/*本地得分的设计理念*/
//! 目前就只做top100的形式
namespace PelveVia.LocalScore
{
    public class GC_LocalScoreManager : GC_BaseManager
    {
        /// <summary>
        /// Serialized default, kept when nothing has been saved yet.
        /// </summary>
        [SerializeField]
        private LocalScore m_LocalScore;

        private string m_SaveTag = "GC_LocalScore";

        override public void GC_Init()
        {
            string str = GC.Save.Load(m_SaveTag);
            // An empty saved string counts as no save, so the inspector default stays in place.
            if (str != "")
            {
                Score = JsonUtility.FromJson<LocalScore>(str);
            }

            GC.Trace.Log("PelveViaFramework:Platform <LocalScore> Init Success!");
        }

        public void Save()
        {
            string str = JsonUtility.ToJson(Score);
            GC.Save.Save(m_SaveTag, str);
        }

        /// <summary>
        /// Stores an empty string so the next GC_Init keeps the default instead of parsing old
        /// data.
        /// </summary>
        public void Clear()
        {
            GC.Save.Save(m_SaveTag, "");
            Score.Clear();
        }

        public LocalScore Score
        {
            get { return m_LocalScore; }
            private set { m_LocalScore = value; }
        }


        /// <summary>
        /// Saves after every score, so each call rewrites the full JSON.
        /// </summary>
        public void SetScore(string rankTag, float s)
        {
            Score.SetScore(rankTag, s);
            Save();
        }



        public GC_UILocalScoreTop100 OpenUI(float s,string rankTag)
        {
            var ui = GC.UI.Open("UI/Local Score/UI Local Score Top100") as GC_UILocalScoreTop100;
            // The cast returns null if the opened form is not a GC_UILocalScoreTop100, and this
            // line would then throw.
            ui.Open(s, Score.GetTop100(rankTag));
            return ui;
        }
    }
}
