/*
 * In-game display of time, score, best score and diamonds, refreshed from GameData on each elapsed
 * update once NewGame has set it active. The pause button opens a simple pause only while more
 * than 10 s remain. Choosing Exit there cancels this component's pending invokes and ends the
 * round through CardEmitter.Ce.Exit.
 */
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_Gaming : GC_UIWeiget
{
    public UI_UnlockNthpower uiUnlockNthpower;

    /// <summary>
    /// buff提示控件。
    /// </summary>
    public UI_Buff uiBuff;

    public UI_LerpNumber uiScore;

    public Text bestScoreText;

    public Text diamondText;

    public Text timeText;

    /// <summary>
    /// 暂停按钮。
    /// </summary>
    public GC_UIButton pauseBtn;

    public override void Awake()
    {
        base.Awake();
        uiScore.Zeroize = 5;
        uiScore.ZeroColor = "#333333";
        ElapseTime = 0.2f;

        pauseBtn.ClickListener += PauseBtn_ClickListener;
    }

    private void PauseBtn_ClickListener(GC_UIButton e)
    {
        // No pause is offered in the last 10 seconds.
        if (GameData.Data.Now.time > 10)
        {
            GC_UISimplePause.OpenUI().ActionListener += SimplePause_ActionListener;
        }
    }

    private void SimplePause_ActionListener(GC_UISimplePause e)
    {
        // Unsubscribing here means each opened pause reports to this listener once.
        e.ActionListener -= SimplePause_ActionListener;
        // The remaining time is checked again at the moment of the action.
        if (GameData.Data.Now.time > 10 && e.Action == SimplePauseAction.Exit)
        {
            CancelInvoke();
            CardEmitter.Ce.Exit();
        }
    }

    public UI_LerpNumber Score
    {
        get { return uiScore; }
    }

    public UI_Buff Buff
    {
        get { return uiBuff; }
    }

    public void NewGame()
    {
        G.SetActive(true);
        // This flag gates Refresh, so nothing updates before the first NewGame.
        m_IsActive = true;
        if (Game.Gm.Mode == GameMode.Crazy2048)
        {
            // The unlock display exists only in Crazy2048 and is hidden for other modes.
            uiUnlockNthpower.Reset();
        }
        else
        {
            uiUnlockNthpower.G.SetActive(false);
        }
        ElapseTime = 0.2f;
    }

    public void UnlockNthpower()
    {
        uiUnlockNthpower.Unlock();
    }

    private bool m_IsActive;

    /// <summary>
    /// 更新UI上的数据信息。
    /// </summary>
    public void Refresh()
    {
        if (m_IsActive)
        {
            // Seconds are not zero-padded, so 65 shows as "1:5".
            int seconds = (int)GameData.Data.Now.time % 60;
            // For example, 125.7 s gives 2 minutes and 5 seconds, which shows as "2:5".
            int minutes = (int)GameData.Data.Now.time / 60;
            uiScore.Num = GameData.Data.Now.score;
            timeText.text = minutes + ":" + seconds;
            // The best score comes from Stat.Active, which is null for modes other than Crazy2048
            // and RedBlackWar.
            bestScoreText.text = "Best " + (int)GameData.Data.Stat.Active.score;
            diamondText.text = GC.Player.Data.PlayerProperty.Diamond.ToString();
        }
    }

    public override void OnElapseUpdate()
    {
        Refresh();
    }
}
