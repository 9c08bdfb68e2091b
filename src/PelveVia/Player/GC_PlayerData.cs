/*
 * Holds the player's account, properties and statistics, and persists them as encrypted JSON. Init
 * loads the saved data under the tag "GC_PlayerData", or creates a fresh player with the
 * configured gold and diamonds. In both cases it then starts the statistics with Run. Save
 * serializes the three serialized members, encrypts them and writes them through the same
 * platform-specific store that Init reads. Clear and Logout replace only the account and save
 * straight away.
 */
using UnityEngine;


namespace PelveVia.Player
{

    [System.Serializable]
    public class GC_PlayerData
    {


        #region 基础属性


        //玩家账户

        [SerializeField]
        GC_PlayerAccount m_AccountData;

        public GC_PlayerAccount AccountData
        {

            get { return m_AccountData; }
            private set { m_AccountData = value; }

        }





        //玩家属性

        [SerializeField]
        GC_PlayerProperty m_PlayerProperty;

        public GC_PlayerProperty PlayerProperty
        {

            get { return m_PlayerProperty; }
            private set { m_PlayerProperty = value; }

        }





        //玩家统计数据

        [SerializeField]
        GC_Stat m_Stat;

        public GC_Stat Stat
        {

            get { return m_Stat; }
            private set { m_Stat = value; }

        }






        //保存的tag

        string m_SaveTag = "GC_PlayerData";

        #endregion



        #region 特殊属性 ------策划添加------ 表达玩家是否为月卡玩家等


        /// <summary>
        /// True once the "NoADS" purchase count is above zero.
        /// </summary>
        public bool IsNoADS
        {

            get
            {

                bool isNoADS = false;

                if (PlayerProperty.Get_IAP_PurchasedQuantity("NoADS") > 0)
                    isNoADS = true;

                return isNoADS;

            }

        }



        #endregion



        #region 数据初始化

        // 玩家数据初始化

        public void Init()
        {


            string data = "";

            // Android uses the Save/Load store and other platforms use files; this must match
            // Save.
            if (GC_Utility.ClientSystem.Platform() != GC_Utility.ClientSystem.Android)
                data = GC.Save.Load2File(m_SaveTag);
            else
                data = GC.Save.Load(m_SaveTag);


            // Saved text is decrypted with the tag and parsed into a temporary instance, whose
            // three parts are then adopted.
            if (data != "")
            {

                GC_PlayerData loaded = JsonUtility.FromJson<GC_PlayerData>(GC_Utility.Aes.De(data, m_SaveTag));

                AccountData = loaded.m_AccountData;
                PlayerProperty = loaded.m_PlayerProperty;
                Stat = loaded.m_Stat;

            }
            else
            {

                // A fresh player starts with an empty account and the configured initial gold and
                // diamonds.
                AccountData = new GC_PlayerAccount();

                PlayerProperty = new GC_PlayerProperty();
                PlayerProperty.GoldAdd(GC.Config.initGold);
                PlayerProperty.DiamondAdd(GC.Config.initDiamond);

                Stat = new GC_Stat();
                Stat.Init();

            }

            // Runs for both loaded and new data.
            Stat.Run();

        }

        #endregion



        #region 操作

        // 玩家数据清0
        public void Clear()
        {

            // Only the account is replaced by an empty one; properties and stats stay and are
            // saved, after which IsAccountExist is false.
            m_AccountData = new GC_PlayerAccount();

            Save();

        }

        // 玩家数据登出
        public void Logout()
        {

            Clear();

        }

        // 玩家数据保存
        public void Save()
        {

            // m_SaveTag is both the storage key and the second argument to Aes.En, and Init passes
            // it to Aes.De. The fields JsonUtility writes must stay readable by Init's FromJson.
            string finalJSON = GC_Utility.Aes.En(JsonUtility.ToJson(this), m_SaveTag);

            if (GC_Utility.ClientSystem.Platform() != GC_Utility.ClientSystem.Android)
                GC.Save.Save2File(m_SaveTag, finalJSON);
            else
                GC.Save.Save(m_SaveTag, finalJSON);

        }

        public void Trace()
        {

            // Logs the unencrypted JSON of the serialized members.
            Debug.Log("----------" + "\n" +
            JsonUtility.ToJson(this) + "\n" +
            "----------" + "\n");

        }

        #endregion



    }
}
