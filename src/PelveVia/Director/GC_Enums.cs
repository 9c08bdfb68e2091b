/// <summary>
/// Enums and one interface shared across the game: card kinds, comparison conditions, emitter
/// states and spawn edges, service platforms and HTTP methods, game modes and screens, ad
/// platforms, ad types and ad event codes, poker suits, pause and store actions, tip placement and
/// style, sound channels, UI form kinds and grid card statuses. Every member has an explicit value,
/// so its integer stays the same if members are reordered or added. GC_FormType is marked
/// Serializable.
/// </summary>
public enum CardType {
    Dummy = 0,
    Digit = 1,
    Letter = 2,
    Buff = 3,
    Debuff = 4,
    Poker = 5,
}

public enum ConditionType {
    GT = 1,
    EQ = 2,
    LT = 3,
}

public enum EmitterState {
    Noing = 0,
    Gaming = 1,
    Countdown = 2,
    Crazy = 3,
    Pause = 4,
    Gameover = 5,
    PreGame = 6,
}

public enum EmitterType {
    Custom = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
    Left = 4,
}

public enum PelveViaAPIPlatform {
    Game = 0,
    MainServer = 1,
    ServiceAPI = 2,
}

public enum PelveViaAPIType {
    GET = 0,
    POST = 1,
}

public enum GameMode {
    Unknown = 0,
    Crazy2048 = 1,
    RedBlackWar = 2,
}

public enum GameState {
    HomeUI = 0,
    Gaming = 1,
}

public enum GoogleADS_Platform {
    IOS = 1,
    Android = 2,
    Editor = 3,
}

public enum GoogleAds_Ad_Type {
    Banner = 0,
    RewardedVideo = 1,
    NativeBanner = 2,
    Interstitial = 3,
}

public enum GoogleAds_Event_Type {
    Banner_Loaded = 1,
    Banner_FailedToLoad = 2,
    Banner_Opened = 3,
    Banner_Closed = 4,
    Banner_LeftApplication = 5,
    Rewarded_Loaded = 6,
    Rewarded_FailedToLoad = 7,
    Rewarded_Opening = 8,
    Rewarded_FailedToShow = 9,
    Rewarded_Closed = 10,
    Rewarded_UserEarnedReward = 11,
}

public enum PokerType {
    /// <summary>
    /// NotPoker is -1, which keeps it apart from the four suits that run 0 to 3.
    /// </summary>
    NotPoker = -1,
    Spade = 0,
    Heart = 1,
    Club = 2,
    Diamond = 3,
}

public enum SimplePauseAction {
    Noing = 0,
    Resume = 1,
    Exit = 2,
}

public enum TipsPos {
    Center = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
    Left = 4,
}

public enum TipsStyle {
    Normal = 0,
    Info = 1,
    Success = 2,
    Error = 3,
    Danger = 4,
}

namespace PelveVia.Director {
    public enum GC_SoundType {
        Sound = 1,
        Music = 2,
    }
}

namespace PelveVia.Event {
    /// <summary>
    /// Classes implement this to receive GC_GameEventArgs through OnEvent.
    /// </summary>
    public interface GC_IEventHandler {
        void OnEvent (GC_GameEventArgs e);
    }
}

namespace PelveVia.Store {
    public enum SimpleItemStoreAction {
        Noint = 0,
        Choose = 1,
        Buy = 2,
    }
}

namespace PelveVia.UI {
    [System.Serializable]
    public enum GC_FormType {
        Normal = 0,
        Fixed = 1,
        Popup = 2,
        God = 3,
        Independence = 4,
    }

    public enum GC_UIGridViewCardStatus {
        Unlock = 0,
        Active = 1,
        Lock = 2,
    }
}
