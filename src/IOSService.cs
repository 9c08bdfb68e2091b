/*
 * Exposes two lazily built iOS helpers through a scene singleton: a review-prompt throttle and a
 * Game Center wrapper over Unity's Social API. ReviewRequest keeps a request count and the last
 * request time in a JSON save entry; IsRequest decides whether enough time has passed, and Req
 * records a request and asks for the native review dialog only on the iPhone platform id.
 * GameCenter authenticates in Init and remembers the result, and each later call checks that flag
 * and does nothing until authentication has succeeded. Each property getter creates and
 * initializes its helper on first read.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

using PelveVia.Director;
using PelveVia.UI;

/**
 * 苹果系统服务接口管理器
 * @see GameCenter
 * @see AppReview
 * -------------------------**/
public class IOSService : MonoBehaviour {
    // [0]初始化-----
    private static IOSService m_Instance;
    /// <summary>
    /// A method rather than a property; returns null until Awake has run.
    /// </summary>
    public static IOSService Instance()
    {
        return m_Instance;
    }
    void Awake()
    {
        m_Instance =this;
    }

    //---
    private GameCenter m_GameCenter;
    public GameCenter IOSGameCenter
    {
        get{
            if(m_GameCenter==null){
                // Init runs inside the getter, so the first read of IOSGameCenter is what starts
                // authentication.
                m_GameCenter = new GameCenter ();
                m_GameCenter.Init ();
            }
            return m_GameCenter;
        }
    }
    private ReviewRequest m_ReviewRequest;
    public ReviewRequest IOSReviewRequest
    {
        get{
            if(m_ReviewRequest == null){
                m_ReviewRequest = new ReviewRequest ();
                m_ReviewRequest.Init ();
            }
            return m_ReviewRequest;
        }
    }

    /**
     * 苹果审核控制器
     * -----------------*/
    public class ReviewRequest
    {
        private ReviewRequestData m_Data;    
        public void Init()
        {
            if(m_Data == null){
                // An empty string means nothing is saved under gameTag + "ReviewRequest"; the
                // fresh record then starts the clock at now and is saved, so the first prompt
                // waits an hour from first run.
                string strRes = GC.Save.Load(GC.Config.gameTag+"ReviewRequest");
                if(strRes!=""){
                    m_Data = JsonUtility.FromJson<ReviewRequestData> (strRes);
                }else{
                    m_Data = new ReviewRequestData ();
                    m_Data.lastReqTime = Global.NowSecond ();
                    Save ();
                }
            }
        }
        void Save()
        {
            string strJson = JsonUtility.ToJson (m_Data);
            GC.Save.Save (GC.Config.gameTag+"ReviewRequest", strJson);
        }
        public bool IsRequest()
        {
            bool b = false;
            //首次1小时后，之后每请求一次间隔增加12小时
            if (Global.NowSecond () - m_Data.lastReqTime > (3600+12*3600*m_Data.reqSum))
            {
                b = true;
            }
            //这里是测试用的
            GC.Trace.Log (
                "-----\n" +
                "DateTime.Now.ToUniversalTime ().Ticks: " + System.DateTime.Now.ToUniversalTime ().Ticks + "\n" +
                "Global.NowSecond (): " + Global.NowSecond () + "\n" +
                "m_Data.lastReqTime: " + m_Data.lastReqTime + "\n" +
                "m_Data.lastReqTime-now: " + (m_Data.lastReqTime-Global.NowSecond()) + "\n" +
                "m_Data.reqSum: " + m_Data.reqSum + "\n" +
                "3600 + 12 * 3600 * m_Data.reqSum: " + (3600 + 12 * 3600 * m_Data.reqSum) + "\n" +
                "b: " + b.ToString() + "\n" +
            "-----");

            return b;
        }
        /// <summary>
        /// Only Req advances the schedule, so callers check IsRequest and then call Req.
        /// </summary>
        public void Req()
        {
            m_Data.reqSum += 1;
            m_Data.lastReqTime = Global.NowSecond ();
            Save ();
            // With the shown Platform returning Android, only the counter, timestamp and save
            // change and the native review request is not made.
            if(GC_Utility.ClientSystem.Platform()==GC_Utility.ClientSystem.Iphone){
                iOSReviewRequest.Request ();
            }
        }
    }
    /// <summary>
    /// JsonUtility serializes these public fields, so the two of them form the whole saved record.
    /// </summary>
    [System.Serializable]
    public class ReviewRequestData
    {
        public int reqSum = 0;
        public long lastReqTime = 0;
    }

    /**
     * 游戏玩家的云管理器
     * ---------------------*/
    public class GameCenter
    {
        /// <summary>
        /// 本地的授权标记
        /// </summary>
        private bool m_GameCenterState = false;
        public delegate void EventHandler(bool b);
        public event EventHandler AuthenticatedListener;

        /// <summary>
        /// 进行授权
        /// </summary>
        public void Init()
        {
            // authenticate user:
            Social.localUser.Authenticate (AuthenticatedHandler);
        }
        /// <summary>
        /// 授权可以的处理
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        private void AuthenticatedHandler(bool success)
        {
            // The flag is stored before listeners run, so a listener can immediately call the
            // Load, Report and Show methods.
            m_GameCenterState = success;
            if (AuthenticatedListener != null)
            {
                AuthenticatedListener (success);
            }
        }
        //----------------------------

        /// <summary>
        /// 加载朋友列表
        /// </summary>
        public void LoadFriends()
        {
            // Every GameCenter call below shares this guard and returns silently, with no
            // callback, when not authenticated.
            if (m_GameCenterState)
            {
                Social.localUser.LoadFriends (FriendsLoadedHandler);
            }
        }
        /// <summary>
        /// 调用返回朋友列表是否调用成功
        /// status  If the fetch request is Succeeded, returns true.
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        private void FriendsLoadedHandler(bool success)
        {
            // The success flag is not checked; whatever the friends list currently holds is
            // logged.
            foreach (IUserProfile profile in Social.localUser.friends)
            {
                Debug.Log("* friend = " + profile);
            }
        }

        //-------------------------------------
        public void LoadAchievements()
        {
            if (m_GameCenterState)
            {
                Social.LoadAchievements (AchievementsLoadedHandler);
            }
        }
        private void AchievementsLoadedHandler(IAchievement[] achievements)
        {
            foreach (IAchievement achievement in achievements)
            {
                Debug.Log("* achievement = " + achievement);
            }
        }
        public void LoadAchievementDescriptions()
        {
            if (m_GameCenterState)
            {
                Social.LoadAchievementDescriptions (AchievementDescriptionsLoadedHandler);
            }
        }
        private void AchievementDescriptionsLoadedHandler(IAchievementDescription[] achievementDescriptions)
        {
            foreach (IAchievementDescription achievementDescription in achievementDescriptions)
            {
                Debug.Log("* achievementDescription = " + achievementDescription);
            }
        }
        public void ReportAchievement(string achievementId, double progress)
        {
            if (m_GameCenterState)
            {
                // The result goes to an empty handler, so the outcome of a report is not acted on.
                Social.ReportProgress (achievementId, progress, AchievementReportedHandler);
            }
        }
        private void AchievementReportedHandler(bool success)
        {
        }
        public void ShowAchievements()
        {
            if (m_GameCenterState)
            {
                Social.ShowAchievementsUI ();
            }
        }
        //----------------------------------
        public void ReportScore(string leaderboardId, long score)
        {
            if (m_GameCenterState)
            {
                Social.ReportScore (score, leaderboardId, ScoreReportedHandler);
            }
        }
        private void ScoreReportedHandler(bool success)
        {
        }
        public void ShowLeaderboard()
        {
            if (m_GameCenterState)
            {
                Social.ShowLeaderboardUI ();
            }
        }
    }
}
