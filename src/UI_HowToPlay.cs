/*
 * Steps through three how-to-play tips, each with a sprite, localized text and a damping
 * animation. Start shows the first tip and hooks the Tips button. Unless the player has no-ads, it
 * also shows a banner and loads a rewarded ad. The third click removes the banner and closes the
 * form.
 */
using UnityEngine;
using UnityEngine.UI;

using PelveVia.UI;

/// <summary>
/// 游戏玩法介绍
/// </summary>
public class UI_HowToPlay : GC_UIForm {
    public const string TAG = "UI HowToPlay";

    public Image tipsImg;
    public Text tipsText;

    /// <summary>
    /// Starts at -1 so the first Next call shows tip 0.
    /// </summary>
    private int m_TipsSn = -1;
    private GC_UIButton m_Btn;
    void Start()
    {
        // Runs before m_Btn is assigned, which works only because tip 0 never reaches the closing
        // branch.
        Next();

        m_Btn = T.Find("Tips").GetComponent<GC_UIButton>();
        m_Btn.ClickListener += Btn_ClickListener;

        // 播放Banner广告
        if (!GC.Player.Data.IsNoADS)
        {
            GoogleADS.Instance.ShowBanner("defaultBanner");
            GoogleADS.Instance.LoadRewardedAd();
        }
    }

    private void Btn_ClickListener(GC_UIButton e)
    {
        Next();
    }

    private void Next()
    {
        m_TipsSn++;
        if (m_TipsSn >= 3)
        {
            // 移除Banner广告
            GoogleADS.Instance.RemoveBanner();


            m_Btn.ClickListener -= Btn_ClickListener;
            GC.UI.FormClose(this);
            return;
        }        

        tipsImg.sprite = GC_Atlas.GetSprite("MainUI", "Howtoplay" + m_TipsSn);
        tipsText.text = GC.Localization.Dict.GetDictByTag("game.howtoplay" + m_TipsSn);

        var e = GC_UIEffect.Get(tipsImg.gameObject);
        var damping = new GC_UIEffectDamping(e);
        damping.Damping(Vector2.zero, 1.3f, 0.1f, 0.9f);
        e.Run();
    }


}
