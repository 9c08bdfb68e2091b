/*
 * Runs one timed card round. NewGame fills a fresh CEData with multipliers for the active scenery,
 * builds or reuses the card-group list for the current mode, and schedules the first wave.
 * OnGameElapseUpdate then recomputes the remaining time on each tick, fires a wave whenever the
 * fire interval has passed, and switches to Crazy when time runs out. The Crazy card's finish
 * event leads to Gameover, which writes round statistics. Buff methods change CEData or the time
 * scale and schedule their own undo through Invoke. Cut events from spawned cards feed back into
 * the current wave and the fire timer.
 */
using UnityEngine;

/// <summary>
/// 发射器。
/// </summary>
public class CardEmitter : GameEntity
{
    /// <summary>
    /// Set by CaptureThumbOk when the capture coroutine finishes at the end of the frame, so Thumb
    /// keeps its old value, or null, until then.
    /// </summary>
    private Texture2D m_Thumb;

    /// <summary>
    /// Holds up to 60 periodic screenshots. CaptureBegin destroys the textures of the previous run
    /// before it replaces the array.
    /// </summary>
    private Texture2D[] m_Captures;

    /// <summary>
    /// Count of captures stored so far; the last one stored sits at index m_CaptureSn - 1.
    /// </summary>
    private int m_CaptureSn;

    /// <summary>
    /// When assigned, GetRndGroup returns this group in place of whatever it drew, for every wave.
    /// </summary>
    public CardGroupOrderLi testLi;

    /// <summary>
    /// One cached group list per game mode, in three slots. CommanderInit fills a slot for a mode
    /// the first time that mode is played and reuses it afterwards.
    /// </summary>
    private CardGroupOrder[] m_GroupOrders;

    /// <summary>
    /// Next free slot in m_GroupOrders, advanced once for each newly built mode.
    /// </summary>
    private int m_GroupSn;

    /// <summary>
    /// Running count of spawned cards, used only in their object names; NewGame resets it to 0.
    /// </summary>
    private int m_CardSum = 1;

    /// <summary>
    /// When true, OnGameElapseUpdate returns at once, which stops the clock update, wave firing and
    /// the switch to Crazy.
    /// </summary>
    public bool isDebugPause;

    public CrazyCard crazyCard;

    public Transform cardContainer;

    /// <summary>
    /// Group of the latest wave. Cuts from cards of an older wave are ignored because their GroupSn
    /// no longer matches this group's Sn.
    /// </summary>
    private CardGroupOrderLi m_NowOrderGroup;

    private CEData m_CEData;

    /// <summary>
    /// Time.time of the last wave, compared with m_FireInv in OnGameElapseUpdate.
    /// Fly_CardCutListener moves it one second back, which brings the next wave about one second
    /// sooner.
    /// </summary>
    private float m_Time;

    /// <summary>
    /// Time.time at NewGame. Both the remaining time and the GradedCut timestamps are measured from
    /// it.
    /// </summary>
    private float m_BeginTime;

    /// <summary>
    /// Elapsed seconds since m_BeginTime, one entry per GradedCut call. Gameover scans these
    /// entries for the fastest run of cuts.
    /// </summary>
    private float[] m_GradedCutCache;

    private int m_GradedCutSum;

    /// <summary>
    /// Snapshots of cutTotal and unlockNthPower taken by Countdown when the last seconds begin.
    /// Gameover subtracts them to get what was gained during the countdown.
    /// </summary>
    private float m_CountdownBegin_CutTotal;

    private float m_CountdownBegin_UnlockNthpower;

    /// <summary>
    /// Starts in PreGame, so OnGameElapseUpdate does nothing until NewGame sets the state to
    /// Gaming.
    /// </summary>
    private EmitterState m_GameState = EmitterState.PreGame;

    /// <summary>
    /// 创建图卡。
    /// </summary>
    public void CaptureThumb()
    {
        // The capture size is half the screen in each axis; for example, 1920×1080 gives a 960×540
        // texture.
        Rect r = new Rect(0, 0, Screen.width / 2, Screen.height / 2);
        StartCoroutine(Global.CaptureCamera(GC.Director.CaptureCamera, r, CaptureThumbOk));
    }
    private void CaptureThumbOk(Texture2D t2d)
    {
        m_Thumb = t2d;
    }
    public Texture2D Thumb
    {
        get { return m_Thumb; }
    }

    public void CaptureBegin()
    {
        // Destroy frees the textures from the previous run, since replacing the array alone would
        // leave them allocated.
        if (m_Captures != null)
        {
            int n = m_Captures.Length;
            for (int i = 0; i < n; i++)
            {
                if (m_Captures[i] != null)
                {
                    Destroy(m_Captures[i]);
                    m_Captures[i] = null;
                }
            }
        }

        m_CaptureSn = 0;
        m_Captures = new Texture2D[60];
        // The first capture comes after 3 s and the next ones every 3 s after it, so 60 captures
        // span about 180 s. Invoke timing follows the scaled time, so the slow-down from Frozen
        // stretches these intervals.
        InvokeRepeating("CaptureRepeatDo", 3f, 3f);
    }
    private void CaptureRepeatDo()
    {
        Rect r = new Rect(0, 0, Screen.width / 2, Screen.height / 2);
        StartCoroutine(Global.CaptureCamera(GC.Director.CaptureCamera, r, CaptureCameraOk));
    }
    private void CaptureCameraOk(Texture2D t2d)
    {
        // The counter goes up before the store, so the 60th capture lands at index 59 and then
        // stops the repeat.
        m_CaptureSn += 1;
        m_Captures[m_CaptureSn - 1] = t2d;
        if (m_CaptureSn >= 60)
        {
            CaptureEnd();
        }
    }

    public void CaptureEnd()
    {
        // The string must match the method name passed to InvokeRepeating, or the repeat keeps
        // running.
        CancelInvoke("CaptureRepeatDo");
    }

    public Texture2D[] Captures
    {
        get { return m_Captures; }
    }

    /// <summary>
    /// 组指挥官初始化。
    /// </summary>
    private void CommanderInit()
    {
        // Allocated lazily and kept across games, so each mode's list is built only on its first
        // game.
        if (m_GroupOrders == null)
        {
            m_GroupOrders = new CardGroupOrder[3];
        }

        // Becomes true when a list for the current mode is already cached, which skips the build
        // below.
        bool a = false;
        for (int i = 0; i < m_GroupOrders.Length; i++)
        {
            if (m_GroupOrders[i] != null)
            {
                if (m_GroupOrders[i].mode == Game.Gm.Mode)
                {
                    a = true;
                    break;
                }
            }
        }

        int a2 = 0;
        int n2 = 0;

        // Reads the children of "Emitter Order/GroupOrder-<mode>". Each child not named "Test" is
        // a folder whose children carry a CardGroupOrderLi. The first pass counts them to size the
        // array and the second fills it. For example, folders of 3 and 4 groups plus a Test folder
        // give 7 entries.
        if (!a)
        {
            CardGroupOrder data = new CardGroupOrder();
            data.mode = Game.Gm.Mode;
            m_GroupOrders[m_GroupSn] = data;
            m_GroupSn++;

            Transform orderRoot = T.Find("Emitter Order/GroupOrder-" + Game.Gm.Mode);
            for (int ii = 0; ii < orderRoot.childCount; ii++)
            {
                if (orderRoot.GetChild(ii).name != "Test")
                {
                    n2 += orderRoot.GetChild(ii).childCount;
                }
            }
            data.orders = new CardGroupOrderLi[n2];

            for (int ii = 0; ii < orderRoot.childCount; ii++)
            {
                Transform t2 = orderRoot.GetChild(ii);
                if (t2.name != "Test")
                {
                    for (int j = 0; j < t2.childCount; j++)
                    {
                        // Init runs here once when the list is built, and again for each wave in
                        // Fire.
                        data.orders[a2] = t2.GetChild(j).GetComponent<CardGroupOrderLi>();
                        data.orders[a2].Init();
                        a2++;
                    }
                }
            }
        }

        // Clearing Appear at every new game makes each isNecessary group eligible again in
        // GetRndGroup.
        CardGroupOrder activeGroupOrder = ActiveGroupOrder;
        n2 = activeGroupOrder.orders.Length;
        for (int i = 0; i < n2; i++)
        {
            activeGroupOrder.orders[i].Appear = 0;
        }
    }
    /// <summary>
    /// Linear search by current mode. It returns null if CommanderInit has not run for that mode,
    /// and callers dereference the result directly, so NewGame must come first.
    /// </summary>
    private CardGroupOrder ActiveGroupOrder
    {
        get
        {
            int n = m_GroupOrders.Length;
            CardGroupOrder re = null;
            for (int i = 0; i < n; i++)
            {
                if (m_GroupOrders[i] != null)
                {
                    if (m_GroupOrders[i].mode == Game.Gm.Mode)
                    {
                        re = m_GroupOrders[i];
                        break;
                    }
                }
            }
            return re;
        }
    }

    /// <summary>
    /// 获取一组随机卡片。
    /// </summary>
    /// <returns></returns>
    public CardGroupOrderLi GetRndGroup()
    {
        int n;
        CardGroupOrderLi o = null;
        CardGroupOrder activeGroupOrder = ActiveGroupOrder;

        n = activeGroupOrder.orders.Length;
        // Gives priority to necessary groups: the first one in array order that has not appeared
        // yet is taken and marked as shown. Each necessary group is therefore handed out once per
        // game before any random draw.
        for (int i = 0; i < n; i++)
        {
            if (activeGroupOrder.orders[i].isNecessary)
            {
                if (activeGroupOrder.orders[i].Appear == 0)
                {
                    o = activeGroupOrder.orders[i];
                    o.Appear++;
                    break;
                }
            }
        }

        if (o == null)
        {
            bool found = false;
            int index;
            // Random draws repeat until one lands on a group of the current mode that is not a
            // necessary group already shown.
            while (!found)
            {
                index = Global.GetRndInt(0, activeGroupOrder.orders.Length);
                o = activeGroupOrder.orders[index];

                found = true;
                if (o.gameMode != Game.Gm.Mode)
                {
                    found = false;
                }

                if (o.isNecessary)
                {
                    if (o.Appear > 0)
                    {
                        found = false;
                    }
                }
            }
        }

        // The override happens after the Appear bookkeeping above, so a necessary group can be
        // counted as shown even when testLi is returned.
        if (testLi != null)
        {
            o = testLi;
        }
        return o;
    }

    /// <summary>
    /// 全局静态引用。
    /// </summary>
    public static CardEmitter Ce
    {
        get;
        private set;
    }

    /// <summary>
    /// 框架构造。
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        Ce = this;
        ElapseTime = 0.1f;
        IsFixedUpdate = false;
    }

    /// <summary>
    /// 开局新游戏。
    /// </summary>
    public void NewGame()
    {
        CEData = new CEData();
        // Scenery IDs 1 to 3 scale the buff durations, the crazy bonus time and the crazy score;
        // any other ID keeps the CEData defaults of 1, 0.4 and 1. For example, in scenery 3 Frozen
        // lasts 2.4 × 1.12 = 2.688 s.
        int sceneryID = Game.Scenery.ActiveSceneryID;
        if (sceneryID == 1)
        {
            CEData.buffTimeBonus = 1.04f;
            CEData.crazyTimeBonus = 0.4f;
            CEData.crazyScoreBonus = 1.04f;
        }
        else if (sceneryID == 2)
        {
            CEData.buffTimeBonus = 1.08f;
            CEData.crazyTimeBonus = 0.8f;
            CEData.crazyScoreBonus = 1.08f;
        }
        else if (sceneryID == 3)
        {
            CEData.buffTimeBonus = 1.12f;
            CEData.crazyTimeBonus = 1.2f;
            CEData.crazyScoreBonus = 1.12f;
        }

        // Both timestamps start equal, so the fire interval and the remaining time count from the
        // same moment.
        m_Time = m_BeginTime = Time.time;
        CommanderInit();
        State = EmitterState.Gaming;
        m_GradedCutSum = 0;
        // The array has 200 slots; GradedCut discards it and starts over when it fills.
        m_GradedCutCache = new float[200];

        m_CardSum = 0;
        // Zeroing these snapshots lets Countdown record fresh values in this round.
        m_CountdownBegin_CutTotal = 0;
        m_CountdownBegin_UnlockNthpower = 0;
        // The first wave comes 0.2 s after start, independent of m_FireInv. Later waves are fired
        // from OnGameElapseUpdate.
        Invoke(nameof(Fire), 0.2f);
    }

    /// <summary>
    /// 游戏状态。
    /// </summary>
    public EmitterState State
    {
        get { return m_GameState; }
        set { m_GameState = value; }
    }

    /// <summary>
    /// 游戏数据对象。
    /// </summary>
    public CEData CEData
    {
        get { return m_CEData; }
        set { m_CEData = value; }
    }

    /// <summary>
    /// 是否发bug卡。
    /// </summary>
    /// <returns></returns>
    public bool IsDebuffCard
    {
        // A 4% roll, forced to false while Fever has disabled debuffs or outside Crazy2048. The
        // roll happens on each read, so two reads can differ.
        get
        {
            bool re = false;
            if (Random.value < 0.04f)
            {
                re = true;
            }
            if (!CEData.isAllowDebuff)
            {
                re = false;
            }

            if (Game.Gm.Mode != GameMode.Crazy2048)
            {
                re = false;
            }
            return re;
        }
    }

    /// <summary>
    /// Sequence number for each wave, given out in Fire. It starts at 1, NewGame does not reset it,
    /// and CEData.Check uses it to measure spacing between buffs.
    /// </summary>
    private int m_GroupSum = 1;
    public string GetBuffCard()
    {
        string re = "";
        bool st = true;
        // The prefab's cardTag is the candidate buff and must be the prefix of a pair of CEData
        // fields, for example "frozen" for frozenLast and frozenSum.
        Card a = Game.Prefab.GetBuffCardPrefab("");
        // A buff is offered on a 3% roll, only while at least 5 s remain and only in Crazy2048.
        // CEData.Check then enforces the spacing and the cap. Otherwise the empty string is
        // returned.
        if (Random.value > 0.03f || GameData.Data.Now.time < 5)
        {
            st = false;
        }

        if (Game.Gm.Mode != GameMode.Crazy2048)
        {
            st = false;
        }

        if (st)
        {
            st = CEData.Check(a.cardTag, m_GroupSum);
            if (st)
            {
                re = a.cardTag;
            }
        }

        return re;
    }

    public void GradedCut()
    {
        // Records the elapsed seconds of this call. After index 199 is written, the counter
        // reaches 200 and the whole array is replaced, so Gameover only sees the cuts made since
        // the last reset.
        m_GradedCutCache[m_GradedCutSum] = Time.time - m_BeginTime;
        m_GradedCutSum++;
        if (m_GradedCutSum > m_GradedCutCache.Length - 1)
        {
            m_GradedCutSum = 0;
            m_GradedCutCache = new float[200];
        }
    }

    public void NthpowerLevelUP()
    {
    }

    #region 游戏逻辑
    /// <summary>
    /// 疯狂模式！
    /// </summary>
    public void Crazy()
    {
        // Setting Crazy keeps OnGameElapseUpdate from calling this method again on later ticks.
        State = EmitterState.Crazy;

        PelveVia.Director.GC_Camera cam = GC.Director.Cam;
        // The camera moves in to 75% of its distance; Gameover divides by 0.75 to restore it, for
        // example 20 → 15 → 20. The two calls must stay paired.
        cam.parameters.damping = 0.01f;
        cam.parameters.distance *= 0.75f;

        // A copy of crazyCard, with its mesh cloned, is spawned under Game.Temp. Its finish event
        // ends the round.
        CrazyCard newCrazyCard = Instantiate(Game.Prefab.crazyCardPrefab, crazyCard.T.position, default(Quaternion));
        newCrazyCard.CloneMesh(crazyCard);
        newCrazyCard.T.SetParent(Game.Temp, false);
        newCrazyCard.CrazyFinishListener += CrazyFinishListener;
        newCrazyCard.Open();
    }

    /// <summary>
    /// 疯狂卡片动画完成监听器。
    /// </summary>
    /// <param name="cc"></param>
    private void CrazyFinishListener(CrazyCard cc)
    {
        // Unsubscribing before Gameover keeps a repeated event from ending the round a second
        // time.
        cc.CrazyFinishListener -= CrazyFinishListener;
        Gameover();
    }

    // 
    // buff卡
    // 

    /// <summary>
    /// 冻结！
    /// </summary>
    public void Frozen()
    {
        // Base 2.4 s times the scenery bonus. Invoke counts scaled time and timeScale is 0.3, so
        // FrozenFinish arrives after about r / 0.3 real seconds, for example 8 s when the bonus is
        // 1.
        float r = 2.4f * CEData.buffTimeBonus;
        Game.Scenery.Frozen();
        Time.timeScale = 0.3f;

        UI_Gaming uiGaming = Game.UI.UIGaming;
        uiGaming.Buff.OpenBuff("frozen", r);
        // Cancelling first means a second Frozen restarts the timer rather than letting the
        // earlier one end the new buff early.
        CancelInvoke(nameof(FrozenFinish));
        Invoke(nameof(FrozenFinish), r);
    }
    private void FrozenFinish()
    {
        Game.Scenery.FrozenFinish();
        // Sets timeScale back to 1, whatever it was before.
        Time.timeScale = 1;
    }

    /// <summary>
    /// 双倍积分！
    /// </summary>
    public void Double()
    {
        // Lasts 8 s times the scenery bonus; doubleBonus goes back to 1 in DoubleFinish.
        float r = 8 * CEData.buffTimeBonus;
        CEData.doubleBonus = 2;

        UI_Gaming uiGaming = Game.UI.UIGaming;
        uiGaming.Buff.OpenBuff("double", r);
        CancelInvoke(nameof(DoubleFinish));
        Invoke(nameof(DoubleFinish), r);
    }
    private void DoubleFinish()
    {
        CEData.doubleBonus = 1;
    }

    /// <summary>
    /// 狂热！
    /// </summary>
    public void Fever()
    {
        float r = 8 * CEData.buffTimeBonus;
        // fireSpeedBonus multiplies the wave interval in Fire, so a group of duration 3 fires
        // every 0.9 s. Debuff cards are blocked until FeverFinish.
        CEData.fireSpeedBonus = 0.3f;
        CEData.isAllowDebuff = false;

        UI_Gaming uiGaming = Game.UI.UIGaming;
        uiGaming.Buff.OpenBuff("fever", r);

        CancelInvoke(nameof(FeverFinish));
        Invoke(nameof(FeverFinish), r);
    }
    private void FeverFinish()
    {
        CEData.fireSpeedBonus = 1;
        CEData.isAllowDebuff = true;
    }

    public void Diamond()
    {
        // The count is GetRndInt(3, 10): 7 × Random.value, truncated, plus 3.
        GC.Player.Data.PlayerProperty.DiamondAdd(Global.GetRndInt(3, 10));
    }

    /// <summary>
    /// 计时器逻辑。发射卡片。
    /// </summary>
    private void Fire()
    {
        // No wave comes when no group that GetRndGroup can draw fits, so the redraw below ends.
        bool fits = false;
        foreach (CardGroupOrderLi li in ActiveGroupOrder.orders)
        {
            if ((li.isNecessary ? li.Appear == 0 : li.gameMode == Game.Gm.Mode) && li.duration <= GameData.Data.Now.time
                && (Game.Gm.Mode != GameMode.Crazy2048 || li.unlockNthPower <= GameData.Data.Now.unlockNthPower))
            {
                fits = true;
            }
        }
        if (!fits)
        {
            return;
        }

        bool b = false;
        // Redraws until the group is unlocked for the current power level in Crazy2048 and fits in
        // the remaining time.
        while (!b)
        {
            b = true;
            m_NowOrderGroup = GetRndGroup();
            if (Game.Gm.Mode == GameMode.Crazy2048)
            {
                if (m_NowOrderGroup.unlockNthPower > GameData.Data.Now.unlockNthPower)
                {
                    b = false;      //未解锁当前等级的幂数。
                }
            }

            if (m_NowOrderGroup.duration > GameData.Data.Now.time)
            {
                b = false;      //倒计时不足以完成一个序列。
            }
        }
        // The wave gets the current m_GroupSum as Sn, so cut events can be matched to this wave.
        m_NowOrderGroup.Init();
        m_NowOrderGroup.Sn = m_GroupSum;
        m_GroupSum++;

        // Next interval is the group duration times fireSpeedBonus; for example, duration 4 under
        // Fever gives 1.2 s.
        m_FireInv = m_NowOrderGroup.duration * CEData.fireSpeedBonus;
        // One flying card per final tag; i tells the card its position in the group.
        int n = m_NowOrderGroup.FinalTags.Length;
        for (int i = 0; i < n; i++)
        {
            GameObject go = new GameObject("Digit Card Fly");
            CardMotion fly = go.AddComponent<CardMotion>();
            fly.name = "Card " + m_CardSum + " " + i;
            fly.T.SetParent(cardContainer, false);
            fly.OrderFly(m_NowOrderGroup, i);
            fly.CardCutListener += Fly_CardCutListener;
            m_CardSum++;
        }
    }
    private void Fly_CardCutListener(CardMotion e)
    {
        // Each card's subscription is removed on its first cut, so a card counts once.
        e.CardCutListener -= Fly_CardCutListener;
        if (e.GroupSn == m_NowOrderGroup.Sn)
        {
            if (m_NowOrderGroup.CutACard())
            {
                // When CutACard returns true and more than m_CountdownTime seconds remain, the
                // fire timer moves back one second.
                if (GameData.Data.Now.time > m_CountdownTime)
                {
                    m_Time--;
                }
            }
        }
    }

    private void Countdown()
    {
        // Only the first call in the countdown takes the snapshot. If cutTotal is still 0 at that
        // point, the guard stays open and the next calls snapshot again.
        if (m_CountdownBegin_CutTotal <= 0)
        {
            m_CountdownBegin_CutTotal = GameData.Data.Now.cutTotal;
            m_CountdownBegin_UnlockNthpower = GameData.Data.Now.unlockNthPower;
        }
    }
    #endregion
    private void Gameover()
    {
        State = EmitterState.Gameover;
        Game.Gm.Gameover();

        PelveVia.Director.GC_Camera cam = GC.Director.Cam;
        cam.parameters.damping = 0.02f;
        cam.parameters.distance /= 0.75f;

        // For each index i, the span from entry i to entry i + 3 covers four consecutive cuts.
        // Only spans whose later entry is filled count. For example, cuts at 10.0, 10.8, 11.5,
        // 12.1 and 14.0 give spans 2.1 and 3.2, so 2.1 is stored. With fewer than four cuts the
        // value stays 999. Stopping at n - 3 keeps i + 3 inside the array.
        int n = m_GradedCutCache.Length;
        float minGradedTime = 999;      //最小评奖时间。
        for (int i = 0; i < n - 3; i++)
        {
            if (m_GradedCutCache[i + 3] > 0)
            {
                //从中选出最小的。
                float dd = m_GradedCutCache[i + 3] - m_GradedCutCache[i];
                if (minGradedTime > dd)
                {
                    minGradedTime = dd;
                }
            }
        }

        GameData.Data.Now.minGraded3Card_time = minGradedTime;
        // Gains during the countdown are the current totals minus the snapshots taken by
        // Countdown.
        GameData.Data.Now.countdown_UnlockSum = GameData.Data.Now.unlockNthPower - m_CountdownBegin_UnlockNthpower;
        GameData.Data.Now.countdown_CutCardTotal = GameData.Data.Now.cutTotal - m_CountdownBegin_CutTotal;
        GameData.Data.Now.Stat();
        GameData.Data.Now.Trace();
        // The thumbnail is taken one second later, measured in scaled time.
        Invoke(nameof(CaptureThumb), 1);
    }

    /// <summary>
    /// 退出。
    /// </summary>
    public void Exit()
    {
        // Unlike Gameover, this path records no statistics and takes no capture.
        State = EmitterState.Gameover;
        Game.Gm.IntoHome();
    }

    /// <summary>
    /// Wave interval used until the first Fire replaces it with the group's duration.
    /// </summary>
    private float m_FireInv = 3f;

    /// <summary>
    /// Seconds-left threshold for the countdown snapshot and for the cut-based speed-up.
    /// </summary>
    private float m_CountdownTime = 5f;

    /// <summary>
    /// 框架游戏驱动。
    /// </summary>
    public override void OnGameElapseUpdate()
    {
        if (isDebugPause)
        {
            return;
        }

        if (State == EmitterState.PreGame)
        {
            return;
        }

        if (State >= EmitterState.Pause)
        {
            return;
        }

        // Remaining time is the limit minus the scaled seconds since start; for example, limit 60
        // with 45 s elapsed gives 15. It slows while Frozen lowers timeScale.
        GameData.Data.Now.time = GameData.Data.Now.timeLimit - (Time.time - m_BeginTime);

        if (GameData.Data.Now.time <= 0 && State != EmitterState.Crazy)
        {
            Crazy();
        }

        // No wave fires in the last 1.5 s. The interval is multiplied by timeScale because
        // Time.time is scaled. At 0.3, a 3 s interval needs 0.9 scaled seconds, which is still 3
        // real seconds.
        if (GameData.Data.Now.time > 1.5 && Time.time - m_Time > m_FireInv * Time.timeScale)
        {
            m_Time = Time.time;
            Fire();
        }

        // Countdown runs on each tick in the final seconds while the state is not Countdown.
        if (GameData.Data.Now.time < m_CountdownTime)
        {
            if (State != EmitterState.Countdown)
            {
                Countdown();
            }
        }
    }
}

/// <summary>
/// Per-game multipliers and buff bookkeeping; NewGame creates a new instance for every round.
/// </summary>
public class CEData
{
    public float doubleBonus = 1;           //双倍卡片的得分乘数。
    public float fireSpeedBonus = 1;          //发卡速度乘数。
    public float buffTimeBonus = 1;         //buff效果时长乘数。
    public float crazyScoreBonus = 1;       //疯狂游戏中的积分奖励乘数。
    public float crazyTimeBonus = 0.4f;        //进入疯狂后赠送的时间。

    public bool isAllowDebuff = true;       //是否为该局游戏允许debuff出现。

    /// <summary>
    /// Each Last field holds the wave number of the last accepted buff of that kind, starting at
    /// -999 so the first check passes. Each Sum field counts accepted buffs.
    /// </summary>
    public int doubleLast = -999;
    public int doubleSum = 0;
    public int frozenLast = -999;
    public int frozenSum = 0;
    public int feverLast = -999;
    public int feverSum = 0;
    public int diamondLast = -999;
    public int diamondSum = 0;
    /// <summary>
    /// Looks up "&lt;k&gt;Last" and "&lt;k&gt;Sum" by reflection, so k must match a field prefix;
    /// for an unknown k, GetField returns null and GetValue throws. A buff passes when at least 5
    /// waves have gone by since the last one of its kind and Sum is at most 5, which allows 6 per
    /// kind in a game. For example, groupSn 7 with frozenLast 3 fails, since 7 − 3 = 4.
    /// </summary>
    public bool Check(string k, int groupSn)
    {
        bool st = true;

        System.Type t = GetType();
        System.Reflection.FieldInfo fd1 = t.GetField(k + "Last");
        int v1 = (int)fd1.GetValue(this);
        if (groupSn - v1 < 5)
        {
            st = false;     //距离上次的序列组，小于时间组数。
        }

        var fd = t.GetField(k + "Sum");
        int v = (int)fd.GetValue(this);
        if (v > 5)
        {
            st = false;
        }

        if (st)
        {
            // The bookkeeping is updated only on success, so rejected checks leave the spacing
            // unchanged.
            fd1.SetValue(this, groupSn);
            fd.SetValue(this, v + 1);
        }

        return st;
    }
}
