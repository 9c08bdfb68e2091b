/// Dependency
using UnityEngine;
using PelveVia;
using PelveVia.Director;

public class Game : GC_Entity
{
    // 单例
    public static Game Gm { get; private set; }

    // 预制件路径
    public static PrefabPath Prefab { get; private set; }

    /// <summary>
    /// 场景管理器
    /// </summary>
    public static Scenery Scenery { get; private set; }



    /// <summary>
    /// 主界面管理器
    /// </summary>
    public static UI_Main UI { get; private set; }


    /// <summary>
    /// 临时物体
    /// </summary>
    public static Transform Temp { get; private set; }

    /// <summary>
    /// 游戏状态
    /// </summary>
    private GameState m_GameState;
    /// <summary>
    /// 游戏模式
    /// </summary>
    private GameMode m_GameMode;

    public static bool isGamePause;


    /// <summary>
    /// GameData.Init must run first, because EntryInit reads the saved activeScenery. IntoHome
    /// needs the UI and Scenery references that EntryInit sets.
    /// </summary>
    void Start()
    {
        GameData.Init();
        EntryInit();

        IntoHome();
    }

    #region 游戏状态管理器
    /// <summary>
    /// 游戏状态管理器
    /// </summary>
    public GameState State 
    {
        get{ return m_GameState; }
        private set{ m_GameState = value; }
    }

    /// <summary>
    /// 游戏游戏模式管理器
    /// </summary>
    public GameMode Mode
    {
        get { return m_GameMode; }
        private set { m_GameMode = value; }
    }
    #endregion



    #region MyRegion
    public static void EntryInit()
    {
        // Relies on objects found by name; Prefab, Scenery and Temp are children of the _Game
        // object.
        Gm = GameObject.Find("_Game").GetComponent<Game>();
        Prefab = Gm.T.Find("Config/Prefab Path").GetComponent<PrefabPath>();

        // The cast with as gives null if the opened form is not a UI_Main.
        UI = GC.UI.Open("UI Main") as UI_Main;

        Scenery = Gm.T.Find("Scenery").GetComponent<Scenery>();
        // Restores the backdrop that was saved in the config.
        Scenery.ChangeScenery(GameData.Data.Config.activeScenery);

        Temp = Gm.T.Find("Temp");
    }


    /// <summary>
    /// 进入主屏幕
    /// </summary>
    public void IntoHome()
    {
        if(IOSService.Instance().IOSReviewRequest.IsRequest())
        {
            IOSService.Instance().IOSReviewRequest.Req();
        }
        // 移动端加大摄像头范围
        if(Screen.width / (float)Screen.height < 1.5f && Knife.camZ < 100)
        {
            // Applies to narrow screens, for example 1080x1920 (0.56) or 4:3 (1.33), but not to
            // 16:9 landscape (1.78). Setting camZ to 104 makes the check fail on later IntoHome
            // calls, so the 1.3 zoom and scene scale are not applied again.
            GC.Director.Cam.parameters.distance *= 1.3f;
            GC.Director.Cam.MarkCPS();
            Knife.camZ = 104;

            Scenery.T.localScale *= 1.3f;
        }

        #region 音乐
        if (GC.GameSetting.Setting.backgroundMusic)
        {
            // Fades out the in-game loop if it was ever created; GetSound returns null otherwise.
            GC_Sound s = GC.Director.Sound.GetSound("Loop Gaming");
            if (s != null)
            {
                s.FadeOut(0.02f);
            }

            // AddSound reuses an already cached sound with this tag, so returning home again
            // restarts the same object instead of adding a second one.
            GC_Sound m = GC.Director.Sound.AddSound("Loop Home", GC_SoundType.Music);
            m.Loop = true;
            m.Volume = 0.5f;
            m.FadeIn();
        }
        #endregion

        GC.UI.FormCloseByTag("UI Gameover");
        UI.IntoHome();
    }

    private void CaptureCameraOk(Texture2D t2d)
    {
        // 把Texture2D赋值给Sprite即可
        UI.UIHome.T.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(t2d, new Rect(0, 0, 200, 100), Vector2.zero);
    }

    /// <summary>
    /// <para> 开始新游戏 </para>
    /// </summary>
    /// <param name="mode"> 游戏模式 </param>
    public void NewGame(GameMode mode)
    {
        // 游戏开始音效
        if (GC.GameSetting.Setting.soundEffect)
        {
            // Play only sounds if the sound engine's own effects switch is also on.
            GC.Director.Sound.Play("Enter Game");
        }
        #region 音乐
        if (GC.GameSetting.Setting.backgroundMusic)
        {
            GC_Sound s = GC.Director.Sound.GetSound("Loop Home");
            if(s != null)
            {
                s.FadeOut(0.02f);
            }

            // Mirrors IntoHome: the home loop fades out and the gaming loop fades in.
            GC_Sound m = GC.Director.Sound.AddSound("Loop Gaming", GC_SoundType.Music);
            m.Loop = true;
            m.Volume = 0.5f;
            m.FadeIn();
        }
        #endregion

        // 录像初始化
        if (GC_Utility.ClientSystem.Platform() == GC_Utility.ClientSystem.Iphone)
        {
            // Only the iPhone records: the Everyplay recording starts here and stops in
            // Gameover_StopRecording.
            EveryPlayController.Instance.StartRecording();
        }


        // Mode is set before the mode-specific setup, because card selection in PrefabPath reads
        // Game.Gm.Mode.
        Mode = mode;
        GC.UI.FormCloseByTag("UI Gameover");

        // 各种模式的初始化
        if (mode == GameMode.Crazy2048)
        {
            // Only Crazy2048 resets the round data, restarts the emitter and UI, and sets State to
            // Gaming; any other mode only records Mode here.
            GameData.Data.NewGame();
            CardEmitter.Ce.NewGame();
            UI.NewGame();
            State = GameState.Gaming;
        }
    }



    /// <summary>
    /// 重新开始
    /// </summary>
    public void Replay()
    {
        // Replay keeps the current Mode, State and music, and only resets the round data, emitter
        // and UI.
        if(!GC.Player.Data.IsNoADS)
        {
            GoogleADS.Instance.LoadRewardedAd();
        }

        GC.UI.FormCloseByTag("UI Gameover");

        GameData.Data.NewGame();
        CardEmitter.Ce.NewGame();
        UI.NewGame();
    }


    /// <summary>
    /// 游戏结结束
    /// </summary>
    public void Gameover()
    {
        // The data is saved immediately, while the recording stops and the game-over UI opens
        // later.
        GameData.Data.Save();

        // Invoke takes the method name as a string, so renaming either handler stops it from
        // running without a compile error.
        Invoke("Gameover_StopRecording", 3.0f);
        Invoke("Gameover_OpenUI", 5.0f);
    }


    void Gameover_StopRecording()
    {
        if (GC_Utility.ClientSystem.Platform() == GC_Utility.ClientSystem.Iphone)
        {
            EveryPlayController.Instance.StopRecording();
        }
    }
    void Gameover_OpenUI()
    {
        UI.UIGaming.ElapseQuit();
        // Copies the final round score into the gaming UI before the game-over form opens.
        UI.UIGaming.Score.Num = GameData.Data.Now.score;
        GC.UI.Open("UI Gameover");
    }
    #endregion
}
