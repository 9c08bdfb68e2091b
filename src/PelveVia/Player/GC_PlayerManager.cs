/*
 * Owns the player's data and the account, score and purchase calls built on it. GC_Init creates
 * the data and loads it. Start can then log in as a guest when the config allows it and no account
 * exists. Account state is read through IsAccountExist and IsGuest, which choose the form that
 * PlayerCenter opens. Guest login and score submission post forms to service APIs and handle the
 * reply in listeners that unsubscribe themselves. Purchases update the player's properties and are
 * saved at once.
 */
using UnityEngine;

namespace PelveVia.Player
{

    public class GC_PlayerManager : GC_BaseManager
    {


        #region Init
        [SerializeField]
        GC_PlayerData m_PlayerData;



        public override void GC_Init()
        {

            m_PlayerData = new GC_PlayerData();
            m_PlayerData.Init();

            GC.Trace.Log("PelveViaFramework:Platform <Player> Init Success!");

        }

        void Start()
        {

            // Relies on GC_Init having created the data, because IsAccountExist reads it.
            if (GC.Config.isGuestLogin == true)
            {
                if (!IsAccountExist)
                {

                    GuestLogin();

                }
            }

        }

        #endregion




        public GC_PlayerData Data
        {

            get { return m_PlayerData; }
            private set { m_PlayerData = value; }

        }





        //玩家中心

        public PelveVia.UI.GC_UIForm PlayerCenter()
        {

            // Opens the guest or the player center for an existing account; otherwise it opens the
            // login or register form.
            if (IsAccountExist)
            {

                if (IsGuest)
                    return GC.UI.Open("UI/Player/UI Guest Center", "");
                else
                    return GC.UI.Open("UI/Player/UI Player Center", "");

            }
            else
            {

                return GC.UI.Open("UI/Player/UI Login Or Reg", "");

            }

        }









        #region 基础属性



        //账号是否存在

        public bool IsAccountExist
        {

            get
            {

                bool isExist = true;

                // An account counts as missing when it is null or its accountId is −1.
                if (Data.AccountData == null)
                {

                    isExist = false;

                }
                else
                {

                    if (Data.AccountData.accountId == -1)
                    {

                        isExist = false;

                    }

                }

                return isExist;

            }

        }




        //是否为游客

        public bool IsGuest
        {

            get
            {

                bool isGuest = false;

                // Reads AccountData without a null check, so it should be read only when
                // IsAccountExist is true.
                if (Data.AccountData.isGuest == 1)
                {

                    isGuest = true;

                }

                return isGuest;

            }

        }



        #endregion






        #region 账号方法

        //登出 ~~游客默认登陆~~ 注销游客账号使用 (又名返回首页)
        public void Logout()
        {

            Data.Logout();

        }

        // 游客登录
        public void GuestLogin()
        {

            // Does nothing when an account already exists, so a repeated call posts no request.
            if (IsAccountExist)
                return;

            PelveViaAPIData api = PelveViaServiceAPI.Instance.GetAPI("player.guestLogin");

            WWWForm form = new WWWForm();
            // The request sends only the device UUID.
            form.AddField("uuid", GC_Utility.ClientSystem.UUID());

            PelveVia.WebRequest.GC_TextWebRequestHelper helper = GC.WebRequest.GetPostHelper();
            helper.RequestFinishListener += GuestLogin_RequestFinishListener;
            GC.WebRequest.Post(api.finalURL, helper, form);

        }

        void GuestLogin_RequestFinishListener(PelveVia.WebRequest.WebRequestHelper e)
        {

            // The listener removes itself first, so a reused helper does not call it again.
            e.RequestFinishListener -= GuestLogin_RequestFinishListener;

            PelveVia.WebRequest.GC_TextWebRequestHelper textHelper = (PelveVia.WebRequest.GC_TextWebRequestHelper)e;

            // On a transport error or an API error the account is left as it was.
            if (!e.IsError)
            {

                PelveViaServiceAPI_BaseJSON baseJson = new PelveViaServiceAPI_BaseJSON(textHelper.text);
                if (!baseJson.IsError)
                {

                    GC.Player.Data.AccountData.ChangeByJson(baseJson.data);

                }

            }

        }







        #endregion




        #region 积分服务

        public void SubmitScore(GC_RankingData rd = null, float score = 0)
        {

            if (rd == null)
            {

                // With no ranking given, the first configured ranking is used with the local
                // highest score for its tag. Any score passed in is ignored in that case.
                rd = GC.Config.ranking[0];
                score = GC.LocalScore.Score.HighestScore(rd.tag);

            }


            PelveViaAPIData api = PelveViaServiceAPI.Instance.GetAPI("score.submitRankingData");

            PelveViaServiceAPI_BaseForm form = new PelveViaServiceAPI_BaseForm();
            form.AddField("rankIndex", rd.rankIndex.ToString());
            form.AddField("result", score.ToString());


            PelveVia.WebRequest.GC_TextWebRequestHelper helper = GC.WebRequest.GetPostHelper();
            helper.RequestFinishListener += SubmitScore_RequestFinishListener;
            GC.WebRequest.Post(api.finalURL, helper, form.Form);

        }

        /// <summary>
        /// The reply is not read; the handler only unsubscribes.
        /// </summary>
        void SubmitScore_RequestFinishListener(PelveVia.WebRequest.WebRequestHelper e)
        {

            e.RequestFinishListener -= SubmitScore_RequestFinishListener;

        }





        #endregion




        /// <summary>
        /// Saved straight after the purchase is applied, so the change persists.
        /// </summary>
        public void IAP_Purchase(PelveVia.Store.GC_IAPData goods)
        {

            Data.PlayerProperty.IAP_Purchase(goods);
            Data.Save();

        }

        public void Item_Purchase(PelveVia.Store.GC_ItemData item)
        {


            Data.PlayerProperty.Item_Purchase(item);
            Data.Save();

        }

    }

}
