/*
 * One scoreboard row for a bonus entry. Assigning BonusLi fills the icon, title, info, multiplier,
 * stars and digit sprite from that entry. Open slides the row in, reveals the digit card 0.5 s
 * later, and raises TdFinishListener at 1 s. UI_Scoreboard uses that event to open its next row.
 */
using UnityEngine;


using UnityEngine.UI;
using PelveVia;

public class UI_ScoreboardTd : PelveVia.UI.GC_UIWeiget {
    //ScoreboardTdUI


    public UI_Star5 star5;
    public Image icon;

    public Text title;
    public Text info;

    public Text digitScoreX;
    public Image digitIcon;

    private int m_Score;

    public delegate void ScoreboardTdEventHandler(UI_ScoreboardTd e);
    /// <summary>
    /// Raised once per Open call, 1 s after it starts.
    /// </summary>
    public event ScoreboardTdEventHandler TdFinishListener;

    /// <summary>
    /// The entry's unlock state must already be set by Check, because the getters read its matched
    /// level.
    /// </summary>
    public ScoreBonusLi BonusLi
    {
        set
        {
            ScoreBonusLi sbl = value;
            icon.sprite = PelveVia.UI.GC_Atlas.GetSprite("MainUI", "bonus" + sbl.index);
            title.text = sbl.GetFinalTitle();
            info.text = sbl.GetFinalInfo();
            digitScoreX.text = "x" + sbl.GetFinalScoreX();
            star5.Star = sbl.GetFinalDifficult();
            // The digit sprite shows the current unlock power, such as Digit4.
            digitIcon.sprite = PelveVia.UI.GC_Atlas.GetSprite("MainUI", "Digit" + GameData.Data.Now.unlockNthPower);
        }
    }


    public void Open()
    {
        G.SetActive(true);

        PelveVia.UI.GC_UIEffect ue = PelveVia.UI.GC_UIEffect.Get(G);
        PelveVia.UI.GC_UIEffectDamping uedamping = new PelveVia.UI.GC_UIEffectDamping(ue);
        uedamping.Damping(new Vector2(20, 0), 0.5f);
        ue.Run();

        // The digit parts are hidden first so OpenDigitCard can show and animate them.
        digitIcon.gameObject.SetActive(false);
        digitScoreX.gameObject.SetActive(false);

        Invoke("OpenDigitCard", 0.5f);

        // The finish delay of 1 s sets the pace of the scoreboard's reveal chain.
        Invoke("OpenFinish", 1f);
    }

    private void OpenDigitCard()
    {
        digitIcon.gameObject.SetActive(true);
        digitScoreX.gameObject.SetActive(true);

        PelveVia.UI.GC_UIEffect ue = PelveVia.UI.GC_UIEffect.Get(digitIcon.gameObject);
        PelveVia.UI.GC_UIEffectDamping uedamping = new PelveVia.UI.GC_UIEffectDamping(ue);
        uedamping.Damping(Vector2.zero, 2f);
        ue.Run();

        PelveVia.UI.GC_UIEffect ue2 = PelveVia.UI.GC_UIEffect.Get(digitScoreX.gameObject);
        PelveVia.UI.GC_UIEffectDamping uedamping2 = new PelveVia.UI.GC_UIEffectDamping(ue2);
        uedamping2.Damping(Vector2.zero, 2f);
        ue2.InvRun(0.2f);
    }

    /// <summary>
    /// With no subscribers nothing is raised.
    /// </summary>
    void OpenFinish()
    {
        if (TdFinishListener != null)
        {
            TdFinishListener(this);
        }
    }
}
