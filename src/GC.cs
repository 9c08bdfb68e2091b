/*
 * Builds the framework's global access point. On Awake this object is kept across scene loads. The
 * component on the scene object named _PelveVia becomes G, and each static manager property is
 * filled from a fixed child path, with that manager's GC_Init called before the next is looked up.
 * The order is Save and Trace, then the Config group, then Event, Network, WebRequest,
 * Localization, Scene, Director and UI, and last the Platform group. A manager's GC_Init can
 * therefore use any manager set before it; the game-setting manager, for example, reads GC.Save
 * and GC.Config. The frame-rate cap is applied after every manager is set, because it reads
 * GC.Config.
 */
using UnityEngine;


/// <summary>
/// 框架入口：全局静态入口类
/// </summary>
public class GC : MonoBehaviour
{


    #region Singleton

    public static bool isGCPause;

    /// <summary>
    /// G is found by looking up the object named _PelveVia rather than by taking this instance, and
    /// it stays null until Awake has run ComponentInit.
    /// </summary>
    public static GC G { get; private set; }

    /// <summary>
    /// <para> 配置 </para>
    /// </summary>
    public static PelveVia.Config.GC_ConfigManager Config { get; private set; }

    /// <summary>
    /// <para> 预制  </para>
    /// </summary>
    public static PelveVia.Prefab.GC_PrefabManager Prefab { get; private set; }

    /// <summary>
    /// <para> 游戏配置 </para>
    /// <para> GC 游戏相关设定  </para>
    /// </summary>
    public static PelveVia.GameSetting.GC_GameSettingManager GameSetting { get; private set; }

    /// <summary>
    /// <para> 跟踪对象 </para>
    /// </summary>
    public static PelveVia.Trace.GC_TraceManager Trace { get; private set; }

    /// <summary>
    /// <para>Network 网络请求管理器</para>
    /// </summary>
    public static PelveVia.Network.NetworkManager Network { get; private set; }

    /// <summary>
    /// WebRequest 网页请求管理器
    /// </summary>
    public static PelveVia.WebRequest.GC_WebRequestManager WebRequest { get; private set; }

    /// <summary>
    /// 数据存储
    /// </summary>
    public static GC_SaveManager Save { get; private set; }

    /// <summary>
    /// <para>本地化语言</para>
    /// </summary>
    public static PelveVia.Localization.GC_LocalizationManager Localization { get; private set; }

    /// <summary>
    /// <para>事件中心</para>
    /// </summary>
    public static PelveVia.Event.GC_EventManager Event { get; private set; }

    /// <summary>
    /// <para>场景</para>
    /// </summary>
    public static PelveVia.Scene.GC_SceneManager Scene { get; private set; }

    /// <summary>
    /// <para>UI</para>
    /// </summary>
    public static PelveVia.UI.GC_UIManager UI { get; private set; }

    /// <summary>
    /// <para>导演：包括主摄像头控制、声音引擎</para>
    /// </summary>
    public static PelveVia.Director.GC_DirectorManager Director { get; private set; }

    /// <summary>
    /// <para>玩家</para>
    /// </summary>
    public static PelveVia.Player.GC_PlayerManager Player { get; private set; }

    /// <summary>
    /// <para> 本地成绩 </para>
    /// </summary>
    public static PelveVia.LocalScore.GC_LocalScoreManager LocalScore { get; private set; }

    /// <summary>
    /// <para> 商店 </para>
    /// </summary>
    public static PelveVia.Store.GC_StoreManager Store { get; private set; }

    /// <summary>
    /// <para> 在线成绩</para>
    /// </summary>
    public static PelveVia.Rank.GC_UIRankingManager Ranking { get; private set; }

    #endregion

    #region Init
    /// <summary>
    /// Init static component references
    /// </summary>
    private static void ComponentInit()
    {
        // Static singleton self
        GC.G = GameObject.Find("_PelveVia").GetComponent<GC>();

        #region Runtime
        // Save
        GC.Save = GC.G.transform.Find("Runtime/Save").GetComponent<GC_SaveManager>();
        // Save comes first because other managers read stored data while they initialize; the
        // game-setting manager loads its JSON through GC.Save.
        GC.Save.GC_Init();

        // Trace
        GC.Trace = GC.G.transform.Find("Runtime/Trace").GetComponent<PelveVia.Trace.GC_TraceManager>();
        // Trace is set next, because later GC_Init calls report success through GC.Trace.Log.
        GC.Trace.GC_Init();

        // Config
        GC.Config = GC.G.transform.Find("Config/Game Config").GetComponent<PelveVia.Config.GC_ConfigManager>();
        // Config must be ready before GameSetting, whose GC_Init takes GC.Config.language[0] and
        // GC.Config.gameTag to build its defaults and its save key.
        GC.Config.GC_Init();
        GC.Prefab = GC.G.transform.Find("Config/Prefab Setting").GetComponent<PelveVia.Prefab.GC_PrefabManager>();
        GC.Prefab.GC_Init();
        GC.GameSetting = GC.G.transform.Find("Config/Game Setting").GetComponent<PelveVia.GameSetting.GC_GameSettingManager>();
        GC.GameSetting.GC_Init();

        // Event
        GC.Event = GC.G.transform.Find("Runtime/Event").GetComponent<PelveVia.Event.GC_EventManager>();
        GC.Event.GC_Init();

        // Network
        GC.Network = GC.G.transform.Find("Runtime/Network").GetComponent<PelveVia.Network.NetworkManager>();
        GC.Network.GC_Init();

        // WebRequest
        GC.WebRequest = GC.G.transform.Find("Runtime/WebRequest").GetComponent<PelveVia.WebRequest.GC_WebRequestManager>();
        GC.WebRequest.GC_Init();

        // Localization
        GC.Localization = GC.G.transform.Find("Runtime/Localization").GetComponent<PelveVia.Localization.GC_LocalizationManager>();
        GC.Localization.GC_Init();

        // Scene
        GC.Scene = GC.G.transform.Find("Runtime/Scene").GetComponent<PelveVia.Scene.GC_SceneManager>();
        GC.Scene.GC_Init();

        // Director
        GC.Director = GC.G.transform.Find("Runtime/Director").GetComponent<PelveVia.Director.GC_DirectorManager>();
        GC.Director.GC_Init();

        // UI
        GC.UI = GC.G.transform.Find("Runtime/UI").GetComponent<PelveVia.UI.GC_UIManager>();
        GC.UI.GC_Init();
        #endregion

        #region Platform
        // LocalScore
        GC.LocalScore = GC.G.transform.Find("Platform/Local Score").GetComponent<PelveVia.LocalScore.GC_LocalScoreManager>();
        // The Platform managers start only after every Runtime manager is available.
        GC.LocalScore.GC_Init();

        // Player
        GC.Player = GC.G.transform.Find("Platform/Player").GetComponent<PelveVia.Player.GC_PlayerManager>();
        GC.Player.GC_Init();

        // Store
        GC.Store = GC.G.transform.Find("Platform/Store").GetComponent<PelveVia.Store.GC_StoreManager>();
        GC.Store.GC_Init();

        // Rank
        GC.Ranking = GC.G.transform.Find("Platform/Ranking").GetComponent<PelveVia.Rank.GC_UIRankingManager>();
        GC.Ranking.GC_Init();
        #endregion

        // This line is reached only if every Find and GetComponent above resolved. A missing child
        // makes Find return null, the next GetComponent call throws, and initialization stops at
        // that manager.
        GC.Trace.Success("PelveViaFramework Init Success!!!");

        GC.Trace.Hr();
    }
    #endregion

    #region Unity API

    private void Awake()
    {
        // Keeping the object alive keeps every static manager reference valid after scene changes.
        DontDestroyOnLoad(this);
        // Running in Awake means the managers exist before Start methods such as Game.Start use
        // GC.Save and GC.UI.
        ComponentInit();

        // Frame-Rate Setting
        Application.targetFrameRate = GC.Config.targetFrameRate;
    }
    
    #endregion
}
