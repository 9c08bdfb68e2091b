/*
 * The bonus scoreboard panel. After a one-second pause it reveals up to three bonus rows in
 * sequence, each row signalling when its animation is done. It then moves those rows into the full
 * table, shows the total, and records the score. Recording adds the score to the game data, saves
 * it, marks a new record, stores the local top-100 entry, and submits the score online or starts a
 * guest login. The local-score button is hooked only after the total appears, and the next button
 * advances UI_Gameover.
 */
using UnityEngine;


using UnityEngine.UI;
using PelveVia;
using PelveVia.UI;
using PelveVia.Director;
using PelveVia.Config;

public class UI_Scoreboard : GC_UIWeiget {
    //ScoreboardUI
    public GC_UIButton nextBtn;

    public GC_UIButton localScoreBtn;

    //! 最终分数
    public UI_LerpNumber totalScore;

    public RectTransform table;
    public RectTransform tableBody;

    private ScoreBonus m_ScoreBonusSetting;

    string m_RankingTag = "";
    /// <summary>
    /// The next button stays hidden until OpenTotal.
    /// </summary>
    void Start()
    {
        nextBtn.G.SetActive(false);

        nextBtn.ClickListener += NextBtn_ClickListener;

        // Needs a ScoreBonus on the same GameObject.
        m_ScoreBonusSetting = GetComponent<ScoreBonus>();

        localScoreBtn.Title = GC.Localization.Dict.GetDictByTag("game.openLocalScoreTop100");

        Open();
    }

    /// <summary>
    /// Unhooks both buttons so nothing fires after the panel moves on.
    /// </summary>
    private void NextBtn_ClickListener(GC_UIButton e)
    {
        nextBtn.ClickListener -= NextBtn_ClickListener;
        localScoreBtn.ClickListener -= LocalScoreBtn_ClickListener;
        UI_Gameover.UI.Next();
    }

    public void Open()
    {
        // The first ranking's tag keys both the local score list and the top-100 view.
        GC_RankingData rd = GC.Config.ranking[0];
        m_RankingTag = rd.tag;

        //! 开启版面音效
        GC.Director.Sound.Play("Success1", GC_SoundType.Sound);

        PelveVia.UI.GC_UIEffect ue = GC_UIEffect.Get(G);
        GC_UIEffectDamping uedamping = new GC_UIEffectDamping(ue);
        uedamping.Damping(Vector2.zero, 0.5f);
        ue.Run();

        //! 计算关卡加分条数

        float itemHeight = 110;
        // Check must run before Score is read in OpenTotal, because it sets the unlock state that
        // Score sums.
        int[] bonusId = m_ScoreBonusSetting.Check();

        //! 激活ScoreboardTd条，并存储
        tds = new UI_ScoreboardTd[bonusId.Length];
        for (int i = 0, imax = bonusId.Length; i < imax; i++)
        {
            Vector2 p = Vector2.zero;
            p.y = -i * itemHeight;

            UI_ScoreboardTd tdGO = GC.UI.GetWeiget("UI Scoreboard Td").GetComponent<UI_ScoreboardTd>();
            // The first three rows go to the animated table; the rest wait hidden in tableBody.
            if (i < 3)
            {
                tdGO.T.SetParent(table, false);
            }
            else
            {
                tdGO.T.SetParent(tableBody, false);
                tdGO.G.SetActive(false);
            }
            tdGO.RT.anchoredPosition = p;
            tdGO.BonusLi = m_ScoreBonusSetting.bonus[bonusId[i]];

            tdGO.TdFinishListener += TdFinishListener;
            tds[i] = tdGO;
        }

        //修改可视条目
        Vector2 size = tableBody.GetComponent<RectTransform>().sizeDelta;
        // For 5 rows the body height is 5 × 110 - 10 = 540.
        size.y = tds.Length * itemHeight - 10;
        tableBody.GetComponent<RectTransform>().sizeDelta = size;


        T.Find("Title").gameObject.SetActive(false);
        tableBody.gameObject.SetActive(false);
        totalScore.T.parent.gameObject.SetActive(false);
        // OpenDo runs after 1 s and starts the reveal chain.
        Invoke("OpenDo", 1f);
    }

    private void OpenDo()
    {
        T.Find("Title").gameObject.SetActive(true);

        Transform t0 = T.Find("Title");

        int titleLen = t0.childCount;
        for (int i = 0; i < titleLen; ++i)
        {
            PelveVia.UI.GC_UIEffect ue = GC_UIEffect.Get(t0.GetChild(i).gameObject);
            GC_UIEffectDamping uedamping = new GC_UIEffectDamping(ue);
            uedamping.Damping(Vector2.zero, 3f);
            ue.InvRun(i * 0.1f);
        }

        TdsOpen();
    }

    UI_ScoreboardTd[] tds;
    int m_NowTD = 0;

    void TdFinishListener(UI_ScoreboardTd e)
    {
        TdsOpen();
    }

    /// <summary>
    /// Called once from OpenDo and then again by each row's finish event, about 1 s after that row
    /// opens.
    /// </summary>
    void TdsOpen()
    {

        // At most three rows animate in turn; with 2 rows the third call goes straight to the else
        // branch.
        if (m_NowTD < tds.Length && m_NowTD < 3)
        {
            tds[m_NowTD].Open();
        }
        else
        {
            // The first three rows keep their anchored positions when moved, so all rows stack at
            // -i × 110 in tableBody.
            for (int i = 0; i < tds.Length; i++)
            {
                if (i < 3)
                {
                    tds[i].T.SetParent(tableBody, false);
                }
                else
                {
                    tds[i].G.SetActive(true);
                }
                tds[i].TdFinishListener -= TdFinishListener;
            }
            OpenTotal();
        }

        // The counter also picks the sound: with 2 rows, ScoreBorad1, 2 and 3 play across the
        // three calls.
        m_NowTD++;
        if (m_NowTD <= 3 && GC.GameSetting.Setting.soundEffect)
        {
            GC.Director.Sound.Play("ScoreBorad" + m_NowTD, GC_SoundType.Sound);
        }
    }

    /// <summary>
    /// Runs only once, when the reveal chain ends.
    /// </summary>
    void OpenTotal()
    {
        // localScoreBtn is hooked just after these lines, so it does nothing until the total is
        // shown.
        nextBtn.G.SetActive(true);
        tableBody.gameObject.SetActive(true);
        totalScore.T.parent.gameObject.SetActive(true);
        totalScore.Prefix = "+";
        totalScore.Num = (int)m_ScoreBonusSetting.Score;

        //开启按钮
        localScoreBtn.ClickListener += LocalScoreBtn_ClickListener;

        //记录得分
        bool isNewRecord = GameData.Data.Now.ScoreAdd((int)m_ScoreBonusSetting.Score);

        //刷新界面得分
        Game.UI.UIGaming.Score.SetNum(GameData.Data.Now.score,true);

        // Saves right after the score is added, before the record effects.
        GameData.Data.Save();

        //此处判断是不是新纪录
        if (isNewRecord)
        {
            // The cover prefab is attached under this panel, inside the UI_Gameover form.
            GameObject go = GC.Prefab.Get("New Record");
            GC.UI.AddCoverPrefab(go, T, GC.UI.GetFormByTag(UI_Gameover.TAG));

            GC.Director.Sound.Play("Success3", GC_SoundType.Sound);
        }
        else
        {
            GC.Director.Sound.Play("ScoreBorad4", GC_SoundType.Sound);
        }
        GC.Director.Sound.Play("ScoreLerpNumber", GC_SoundType.Sound);

        // Stores the updated running score, not only this round's bonus.
        GC.LocalScore.SetScore(m_RankingTag, GameData.Data.Now.score);

        // Without an account the score is not submitted online; a guest login starts instead.
        if (GC.Player.IsAccountExist)
        {
            GC.Player.SubmitScore(GC.Config.ranking[0], GameData.Data.Now.score);
        }
        else
        {
            GC.Player.GuestLogin();
        }
    }

    private void LocalScoreBtn_ClickListener(GC_UIButton e)
    {
        GC.LocalScore.OpenUI(GameData.Data.Now.score,m_RankingTag);
    }
}
