/*
 * Drives Google Mobile Ads for one banner and one rewarded video and rebroadcasts the SDK
 * callbacks through GoogleADSEventListener as an (ad type, event type, message) triple. Start
 * initializes the SDK with the app id picked from the inspector-set ADSetting for the current
 * platform, or a fixed test id while testing. ShowBanner and LoadRewardedAd each build a fresh ad
 * object, attach handlers and load it with the shared CreateAdRequest; ShowRewardedAd then plays
 * the video once it is loaded. Unit ids are resolved by ADSetting, which picks the group matching
 * the platform, and ADGroup, which switches to test ids through the singleton's IsTesting flag.
 */
using System;
using UnityEngine;

using GoogleMobileAds.Api;

/// <summary>
/// 广告：无统计数据，无聚合，有状态管理，全局监听，有IOS定义，过期代码有disappear方法，有多态接口需统一
/// </summary>
public class GoogleADS: GC_Entity{
    /// <summary>
    /// Set in Awake; ADGroup.GetADUnitId reads IsTesting through it, so unit ids can only be
    /// resolved after this component has awakened.
    /// </summary>
    private static GoogleADS m_Instance;
    public static GoogleADS Instance
    {
        get { return m_Instance; }
    }
    public override void Awake()
    {
        base.Awake();
        m_Instance = this;
    }

    //是否处于测试状态
    [SerializeField][Header("真实环境时，请备必设为false")]
    private bool m_IsTesting = true;
    /// <summary>
    /// When true, Start swaps in a fixed test app id and ADGroup returns each ad's testUnitId
    /// instead of unitId.
    /// </summary>
    public bool IsTesting
    {
        get { return m_IsTesting; }
    }

    [SerializeField]
    private ADSetting m_ADSetting;
    /// <summary>
    /// 返回App id, 请传入没有返回为-1,与IOS请求的一致，调用之前确定进行了MobileADS初始化
    /// </summary>
    /// <returns></returns>
    public string GetAppId()
    {
        // Returns the string "unexpected_platform", not -1, when no group matches the current
        // platform id.
        return m_ADSetting.GetAppId ();
    }
    /// <summary>
    /// 返回广告 id, 请传入没有返回为-1,与IOS请求的一致，调用之前确定进行了MobileADS初始化
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetADUnitId(GoogleAds_Ad_Type type)
    {
        return m_ADSetting.GetADUnitId (type);
    }
    /// <summary>
    /// 广告监听
    /// </summary>
    public delegate void EventHandler(GoogleAds_Ad_Type type, GoogleAds_Event_Type eventType, string eventMsg);
    /// <summary>
    /// Every SDK handler below reports through SendEvent, so subscribers receive banner and
    /// rewarded events alike and must filter on the ad type.
    /// </summary>
    public event EventHandler GoogleADSEventListener;
    /// <summary>
    /// 应用程序打开后在服务启动时自动初始化Mobile Ads SDK
    /// 启动程序，自动初始化广告SDK
    /// </summary>
    void Start()
    {
        string appId = GetAppId();

        if(IsTesting)
        {
            appId = "ca-app-pub-3940256099942544~3347511713";
        }
        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);
    }
    /// <summary>
    /// 获得测试设备的token
    /// </summary>
    public void GetTestDevice(){
        // Replaces any current banner with a top banner using a fixed unit id and a plain request
        // with no handlers attached, so nothing from this banner reaches GoogleADSEventListener.
        GC.Trace.Log ("----- GetTestDevice -----");

        string _bannerId = "ca-app-pub-3940256099942544/6300978111";
        if (m_BannerView != null)
        {
            m_BannerView.Destroy();
        }
        m_BannerView = new BannerView(_bannerId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder ().Build ();

        m_BannerView.LoadAd(request);
    }
    /// <summary>
    /// 横幅广告
    /// </summary>
    private BannerView m_BannerView;
    /// <summary>
    /// 插页广告
    /// </summary>
    private InterstitialAd m_Interstitial;
    /// <summary>
    /// 横幅
    /// </summary>
    public void ShowBanner(string key="defaultBanner")
    {
        // The old view is destroyed first so only one banner exists at a time; key only appears in
        // the trace line.
        if (m_BannerView != null)
        {
            m_BannerView.Destroy();
        }
        // Handlers are attached before LoadAd so the outcome of this load is seen.
        m_BannerView = new BannerView(GetADUnitId (GoogleAds_Ad_Type.Banner), AdSize.SmartBanner, AdPosition.Bottom);
        
        m_BannerView.OnAdLoaded += HandleAdLoaded;
        m_BannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        m_BannerView.OnAdOpening += HandleAdOpened;
        m_BannerView.OnAdClosed += HandleAdClosed;
        m_BannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        m_BannerView.LoadAd(CreateAdRequest());
        Trace ("ShowBanner: "+key);
    }
    public void RemoveBanner()
    {
        if (m_BannerView != null)
        {
            m_BannerView.Destroy();
        }
    }
    void HandleAdLoaded(object sender, EventArgs args)
    {
        Trace ("HandleAdLoaded event received");
        // The message is args.ToString(), which for a plain EventArgs is only its type name, so
        // listeners should rely on the event type rather than the text.
        this.SendEvent (GoogleAds_Ad_Type.Banner, GoogleAds_Event_Type.Banner_Loaded, args.ToString ());
    }
    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Trace ("HandleFailedToReceiveAd event received with message: " + args.Message);
        this.SendEvent (GoogleAds_Ad_Type.Banner, GoogleAds_Event_Type.Banner_FailedToLoad, args.Message);
    }
    void HandleAdOpened(object sender, EventArgs args)
    {
        Trace ("HandleAdOpened event received");
        this.SendEvent (GoogleAds_Ad_Type.Banner, GoogleAds_Event_Type.Banner_Opened, args.ToString ());
    }
    void HandleAdClosed(object sender, EventArgs args)
    {
        Trace ("HandleAdClosed event received");
        this.SendEvent (GoogleAds_Ad_Type.Banner, GoogleAds_Event_Type.Banner_Closed, args.ToString ());
    }
    void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Trace ("HandleAdLeftApplication event received");
        this.SendEvent (GoogleAds_Ad_Type.Banner, GoogleAds_Event_Type.Banner_LeftApplication, args.ToString ());
    }

    /// <summary>
    /// 奖励广告
    /// </summary>
    private RewardedAd m_RewardedAd;

    /// <summary>
    /// 加载
    /// </summary>
    public void LoadRewardedAd()
    {
        // Each call creates a new RewardedAd and drops the reference to the previous one, so every
        // load, including after a video has been shown, needs another call here.
        m_RewardedAd = new RewardedAd(GetADUnitId(GoogleAds_Ad_Type.RewardedVideo));

        // Called when an ad request has successfully loaded.
        m_RewardedAd.OnAdLoaded += HandleRewardedAdLoaded;
        // Called when an ad request failed to load.
        m_RewardedAd.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        // Called when an ad is shown.
        m_RewardedAd.OnAdOpening += HandleRewardedAdOpening;
        // Called when an ad request failed to show.
        m_RewardedAd.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        // Called when the user should be rewarded for interacting with the ad.
        m_RewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // Called when the ad is closed.
        m_RewardedAd.OnAdClosed += HandleRewardedAdClosed;

        AdRequest request = CreateAdRequest ();
        m_RewardedAd.LoadAd(request);

        Trace ("LoadRewardedAd");
    }

    /// <summary>
    /// 是否准备完毕
    /// </summary>
    /// <returns><c>true</c>, if video reward ready, <c>false</c> otherwise.</returns>
    public bool IsRewardVideoReady()
    {
        // False before the first LoadRewardedAd and while a load is still in progress.
        return m_RewardedAd != null && m_RewardedAd.IsLoaded ();
    }
    /// <summary>
    /// 现实视屏
    /// </summary>
    public void ShowRewardedAd()
    {
        // When the ad is not loaded nothing is sent to listeners; the only trace of the attempt is
        // the log line.
        if (m_RewardedAd != null && m_RewardedAd.IsLoaded()) {
            m_RewardedAd.Show();
        } else {
            Trace ("Rewarded ad is not ready yet");
        }
    }
    /// <summary>
    /// 奖励视频加载并准备就绪,现实视频
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="args">Arguments.</param>
    void HandleRewardedAdLoaded(object sender, EventArgs args)
    {
        Trace ("HandleRewardedAdLoaded event received");
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_Loaded, args.ToString ());
    }
    //加载失败
    void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        Trace ("HandleRewardedAdFailedToLoad event received with message: " + args.Message);
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_FailedToLoad, args.Message);
    }
    void HandleRewardedAdOpening(object sender, EventArgs args)
    {
        Trace ("HandleRewardedAdOpening event received");
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_Opening, args.ToString ());
    }
    void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        Trace ("HandleRewardedAdFailedToShow event received with message: " + args.Message);
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_FailedToShow, args.Message);
    }
    void HandleRewardedAdClosed(object sender, EventArgs args)
    {
        Trace ("HandleRewardedAdClosed event received");
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_Closed, args.ToString ());
    }
    void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Trace ("HandleRewardedAdRewarded event received for " + amount.ToString() + " " + type);
        // Listeners get the reward type string as the message; the amount is only written to the
        // trace.
        this.SendEvent (GoogleAds_Ad_Type.RewardedVideo, GoogleAds_Event_Type.Rewarded_UserEarnedReward, args.Type);
    }

    private AdRequest CreateAdRequest()
    {
        // Shared by banners and rewarded ads: each request carries the same test device ids,
        // keyword, gender and birthday targeting, child-directed flag set to false and
        // background-color extra.
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("TEST_DEVICE_ID_PLACEHOLDER")
            .AddKeyword("ninja2048")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1988, 8, 8))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "000000")
            .Build();
    }
    private void Trace(string str) {
        GC.Trace.Log (str);
    }
    /// <summary>
    /// With no subscribers the event is simply dropped.
    /// </summary>
    private void SendEvent(GoogleAds_Ad_Type type, GoogleAds_Event_Type eventType, string msg){
        if (GoogleADSEventListener != null) {
            this.GoogleADSEventListener (type, eventType, msg);
        }
    }
    /// <summary>
    /// 以下为了便于数据化进行管理，可统一用android 时间 跟 IOS 时间 转换以及文件传递问题，记得要添加IOS和android的编译处理类 target 
    /// </summary>
    [System.Serializable]
    internal class ADSetting{
        /// <summary>
        /// Filled from the inspector; both lookups scan all groups and compare each group's
        /// platform with ClientSystem.Platform().
        /// </summary>
        public ADGroup[] adGroups;
        /// <summary>
        /// Matches the enum's integer value against the ClientSystem platform id,
        /// so enum values must equal those ids. The last matching group wins; with no match this
        /// returns "unexpected_platform".
        /// </summary>
        public string GetAppId()
        {
            //类型转换
            string res = "";
            string str = "unexpected_platform";
            int len = adGroups.Length;
            //获取单个元素
            for(int i=0; i<len; i++)
            {
                //因为类型转换，仅由转换
                if ((int)adGroups [i].platform == GC_Utility.ClientSystem.Platform ()) {
                    str = adGroups [i].appId;
                    res = adGroups [i].platform.ToString ();
                }
            }
            GC.Trace.Log ("GetAppId: "+str+" platform: "+res);
            return str;
        }
        public string GetADUnitId(GoogleAds_Ad_Type type)
        {
            //类型转换
            string res = "";
            string str = "unexpected_platform";
            int len = adGroups.Length;
            //获取单个元素
            for(int i=0; i<len; i++)
            {
                //因为类型转换，仅由转换
                if ((int)adGroups [i].platform == GC_Utility.ClientSystem.Platform ()) {
                    // Same matching as GetAppId, so the last matching group wins; a matching group
                    // that lacks this ad type yields "" rather than "unexpected_platform".
                    str = adGroups [i].GetADUnitId (type);
                    res = adGroups [i].platform.ToString ();
                }
            }
            GC.Trace.Log ("GetADUnitId: "+str+" platform: "+res+" type: " + type.ToString ());
            return str;
        }
    }
    [System.Serializable]
    internal class ADGroup{
        public string title = "";
        public string appId = "";
        public GoogleADS_Platform platform = GoogleADS_Platform.IOS;
        public ADLi[] ads;
        /// <summary>
        /// Takes the first ad of the requested type and stops; while testing its testUnitId is
        /// returned instead, and "" comes back when the type is absent.
        /// </summary>
        public string GetADUnitId(GoogleAds_Ad_Type type){
            string str = "";
            int len = ads.Length;
            for(int i=0; i<len; i++){
                if (ads [i].type == type) {
                    str = ads [i].unitId;
                    // Reads the singleton, so this throws NullReferenceException if
                    // GoogleADS.Instance has not been set yet.
                    if (GoogleADS.Instance.IsTesting) {
                        str = ads [i].testUnitId;
                    }
                    break;
                }
            }
            return str;
        }
    }
    [System.Serializable]
    internal class ADLi{
        public GoogleAds_Ad_Type type;
        public string title = "";
        public string unitId = "";
        public string testUnitId = "";
    }
}
