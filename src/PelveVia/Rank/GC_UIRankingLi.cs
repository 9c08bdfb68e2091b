/*
 * One row of a ranking list. Init shows a medal for the top places and a number for the rest,
 * fills the country flag, account, nickname and score from a RankingDataLi, and brightens odd
 * rows. ApplySkin recolours the row with the active skin's focus colours.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;

namespace PelveVia.Rank {

    public class GC_UIRankingLi : GC_UIWeiget {
        /*
         * 国家图片
         */
        public Image countryImg;

        /*
         * 奖牌排名
         */
        public Image rankingImg;

        /*
         * 数字排名
         */
        public Text rankingNum;

        /*
         * 账户名
         */
        public Text accountText;

        /*
         * 昵称
         */
        public Text nicknameText;

        /*
         * 分数
         */
        public Text scoreText;

        //***************
        //** 初始化展示数据
        //***************
        public void Init(RankingDataLi data) {
            // Any ranking of 3 or less takes this branch, but only 1, 2 and 3 assign a sprite.
            if(data.ranking <= 3) {
                rankingImg.gameObject.SetActive(true);
                rankingNum.gameObject.SetActive(false);
                if(data.ranking == 1) {
                    rankingImg.sprite = GC_Atlas.GetSprite("PelveVia", "Medal_Gold");
                }else if(data.ranking == 2) {
                    rankingImg.sprite = GC_Atlas.GetSprite("PelveVia", "Medal_Silver");
                }else if(data.ranking == 3) {
                    rankingImg.sprite = GC_Atlas.GetSprite("PelveVia", "Medal_Copper");
                }
            }else {
                rankingImg.gameObject.SetActive(false);
                rankingNum.gameObject.SetActive(true);
                rankingNum.text = data.ranking.ToString();
            }
            // countryId is used directly as the sprite name, so the default "Unknown" looks up a
            // sprite of that name.
            countryImg.sprite = GC_Atlas.GetSprite("PelveVia", data.countryId);
            accountText.text = data.account;
            nicknameText.text = data.nickName;
            scoreText.text = data.result.ToString();

            //***************
            //** 隔行底色
            //***************
            if(data.sn % 2 == 1) {
                Color colorLi = T.GetComponent<Image>().color;
                colorLi.r = colorLi.r * 1.04f;
                colorLi.g = colorLi.g * 1.04f;
                colorLi.b = colorLi.b * 1.04f;
                T.GetComponent<Image>().color = colorLi;
            }
        }

        //***************
        //** 应用皮肤
        //***************
        public void ApplySkin() {
            // This replaces the row colour outright, so any odd-row tint from Init is lost when
            // ApplySkin runs after it.
            T.GetComponent<Image>().color = GC.UI.Skin.Active.focus;
            accountText.color = 
            nicknameText.color = 
            scoreText.color = GC.UI.Skin.Active.focusText;
        }
    }

}
