/*
 * Keeps one LocalTop100 score list for each ranking tag in a serializable array, and sends each
 * score to the list for its tag. SetScore first sizes a missing or empty array to
 * GC.Config.ranking.Length. It then finds the tag's list or the first empty slot, creates and
 * initializes a list there if the tag is new, and passes the score on. GetTop100 and HighestScore
 * only read, and Clear drops the array so that the next SetScore rebuilds it.
 */
using UnityEngine;

namespace PelveVia.LocalScore {

    [System.Serializable]
    public class LocalScore {
        [SerializeField]
        LocalTop100[] m_Score;

        public void SetScore(string rankTag, float s) {
            //1，初始化
            if (m_Score == null) {
                m_Score = new LocalTop100[GC.Config.ranking.Length];
            } else if(m_Score.Length == 0) {
                m_Score = new LocalTop100[GC.Config.ranking.Length];
            }

            //2，检索
            LocalTop100 l = null;
            int length = m_Score.Length;
            int freeIndex = -1;
            // If two entries share a tag, the later one wins, while freeIndex keeps only the first
            // null slot it meets.
            for (int i = 0; i < length; i++) {
                if (m_Score[i] != null) {
                    if (m_Score[i].tag == rankTag) {
                        l = m_Score[i];
                    }
                } else if(freeIndex == -1) {
                    freeIndex = i;
                }
            }

            //3，没有这个榜首
            if (l == null) {
                // With every slot taken, the list grows by one for the new ranking.
                if (freeIndex == -1) {
                    freeIndex = length;
                    System.Array.Resize(ref m_Score, length + 1);
                }
                l = new LocalTop100();
                l.tag = rankTag;
                l.Init();
                m_Score[freeIndex] = l;
            }

            //4，设置分数
            l.SetScore(s);
        }

        public LocalTop100 GetTop100(string rankTag) {
            LocalTop100 l = null;
            // A cleared or never-set array counts as zero length, so any read before the first
            // SetScore returns null.
            int length = m_Score == null ? 0 : m_Score.Length;
            for (int i = 0; i < length; i++) {
                if (m_Score[i] != null && m_Score[i].tag == rankTag) {
                    l = m_Score[i];
                }
            }
            return l;
        }

        public float HighestScore(string rankTag) {
            // 0 while this ranking has no score.
            LocalTop100 l = GetTop100(rankTag);
            return l == null ? 0 : l.HighestScore();
        }

        public void Clear() {
            m_Score = null;
        }
    }

}
