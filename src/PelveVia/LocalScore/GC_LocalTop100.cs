/*
 * Keeps a local table of the best 100 scores and draws one row of it. LocalTop100 holds 100 floats
 * in descending order, filled with zeros by Init, and SetScore rebuilds the array with a new score
 * inserted. GC_UILocalScoreTop100Li shows a 1-based rank as a medal or a number next to its score,
 * and Focus recolours the row to stand out.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;
using PelveVia;

namespace PelveVia.LocalScore {
    [System.Serializable]
    public class LocalTop100 {
        /// <summary> 排行榜唯一标识 </summary>
        [Header("排行榜唯一标识")]
        public string tag = "top100";

        [SerializeField]
        float[] m_ScoreTop100;

        public void Init () {
            m_ScoreTop100 = new float[100];
        }

        public float[] GetTop100 () {
            return m_ScoreTop100;
        }

        public void SetScore (float s) {
            // 先保障top100不为空
            if (m_ScoreTop100 == null) m_ScoreTop100 = new float[100];
            
            // 只用一次的循环完成操作！
            bool once = true;
            // Copies into a new array and inserts s before the first entry it strictly beats, so a
            // tie goes after the existing score. With [50, 30, 0, ...] and s = 40 the result is
            // [50, 40, 30, 0, ...], and the last old entry drops off once index reaches 100. A
            // score that beats no entry is not added.
            int index = 0;
            int length = m_ScoreTop100.Length;
            float[] targetT100 = new float[100];

            for (int i = 0; i < length; i++) {
                // 如果比当前值高，且是第一次遍历到的，那么它就应该排在这里
                if (once && s > m_ScoreTop100[i]) {
                    once = false;

                    // 存储
                    targetT100[index] = s;
                    index++;
                    if (index >= 100) break;
                }
                // 存储
                targetT100[index] = m_ScoreTop100[i];
                index++;
                if (index >= 100) break;
            }

            m_ScoreTop100 = targetT100;
        }

        public float HighestScore () {
            // Needs Init or SetScore first, because the array is null until then.
            return m_ScoreTop100[0];
        }

        public void Trace () {
            string str = "";
            int length = m_ScoreTop100.Length;
            for (int i = 0; i < length; i++) {
                // All entries go into one comma-separated line for a single log call.
                str += m_ScoreTop100[i] + ",";
            }
            Debug.Log( str);
        }
    }

    public class GC_UILocalScoreTop100Li : GC_UIWeiget {
        /// <summary> 存储GCool UUI UI路径 </summary>
        public const string TAG = "UI/Local Score/UI Local Score Top100 Li";

        public Image rankImg;
        public Text rankText;
        public Text scoreText;

        public void Init (int rank,float score) {
            // Ranks 1 to 3 hide the number text and show a medal sprite instead.
            if (rank <= 3) {
                rankImg.gameObject.SetActive( true);
                rankText.gameObject.SetActive( false);

                if (rank == 1) rankImg.sprite = GC_Atlas.GetSprite("PelveVia","Medal_Gold");
                else if (rank == 2) rankImg.sprite = GC_Atlas.GetSprite("PelveVia", "Medal_Silver");
                else if (rank == 3) rankImg.sprite = GC_Atlas.GetSprite("PelveVia", "Medal_Copper");
            }
            else {
                rankImg.gameObject.SetActive( false);
                rankText.gameObject.SetActive( true);

                rankText.text = rank.ToString();
            }

            scoreText.text = score.ToString();

            // 奇数行高亮
            if(rank % 2 == 1) { 
                // Odd ranks brighten the row's Image colour by 4 percent in each channel.
                Color c = transform.GetComponent<Image>().color;
                c.r *= 1.04f;
                c.g *= 1.04f;
                c.b *= 1.04f;
                transform.GetComponent<Image>().color = c;
            }
        }

        public void Focus () {
            // Takes both colours from the active skin in GC.UI.
            T.GetComponent<Image>().color = GC.UI.Skin.Active.focus;
            scoreText.color = GC.UI.Skin.Active.focusText;
        }
    }
}
