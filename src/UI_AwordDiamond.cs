/*
 * Diamond reward panel: it slides in, grants a first batch of diamonds one second later, and
 * offers a one-time button for another batch. The extra batch is given straight away to players
 * without ads or when no rewarded video is ready; otherwise it comes only once the video reports a
 * reward and then closes. Every batch goes through AddDiamond, which spawns the 3D diamonds,
 * credits the player and saves.
 */
using System;
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

public class UI_AwordDiamond : GC_UIWeiget
{
    public Transform    iconPoint;
    public GC_UIButton        addDiamond;

    private DropDiamonds    m_Diamond3D;

    private bool            m_IsAword;

    void Start()
    {

        GC_UIEffect effect = GC_UIEffect.Get(G);
        GC_UIEffectDamping effectDamping = new GC_UIEffectDamping(effect);
        // Starts 100 units above its rest position at full size and springs back into place.
        effectDamping.Damping(new Vector2(0, 100), 1f, 0.1f, 0.9f);
        effect.Run();

        addDiamond.Title = GC.Localization.Dict.GetDictByTag("game.doubleDiamonds");
        addDiamond.ClickListener    += AddDiamond_ClickListener;
        Invoke("Open", 1);
    }

    private void Open()
    {
        m_IsAword = false;
        AddDiamond();
        // Shows the 3D diamonds over the UI at iconPoint.
        GC.UI.AddCoverPrefab(m_Diamond3D.G, iconPoint, UI_Gameover.UI);
    }

    private void AddDiamond_ClickListener(GC_UIButton e)
    {

        // Unsubscribing makes the button work once; it is then switched to its icon and the
        // Disabled skin.
        addDiamond.ClickListener            -= AddDiamond_ClickListener;
        addDiamond.ActiveIcon();
        addDiamond.ActiveSkin("Disabled");

        if (!GC.Player.Data.IsNoADS)
        {
            if (GoogleADS.Instance.IsRewardVideoReady())
            {
                GoogleADS.Instance.ShowRewardedAd();
                GoogleADS.Instance.GoogleADSEventListener += GoogleADSEventListener;
            }
            else
            {
                GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("tips.rewardVideoNotReady"), 3f, TipsStyle.Success, TipsPos.Bottom);
                AddDiamond();
            }
        }
        else
        {
            AddDiamond();
        }
    }


    private void GoogleADSEventListener(GoogleAds_Ad_Type type, GoogleAds_Event_Type eventType, string msg)
    {
        GC.Trace.Log("UI_AwordDiamond eve: " + eventType.ToString());
        GC.Trace.Log("UI_AwordDiamond msg: " + msg);
        if (eventType == GoogleAds_Event_Type.Rewarded_Closed)
        {
            GoogleADS.Instance.GoogleADSEventListener -= GoogleADSEventListener;
            // The flag is set only by Rewarded_UserEarnedReward, so closing the video without
            // earning it grants nothing.
            if (m_IsAword)
            {
                AddDiamond();
            }
        }
        else if (eventType == GoogleAds_Event_Type.Rewarded_UserEarnedReward)
        {
            m_IsAword = true;
        }
    }

    private void AddDiamond()
    {

        if (m_Diamond3D == null)
            m_Diamond3D = GC.Prefab.Get("Drop Diamonds").GetComponent<DropDiamonds>();
        // One random amount drives both the 3D drop and the credited diamonds, so the two match.
        int num = Global.GetRndInt(5, 10);
        m_Diamond3D.Size = 1.5f;
        m_Diamond3D.AddDiamond(num);
        GC.Player.Data.PlayerProperty.DiamondAdd(num);
        Game.UI.UIGaming.Refresh();
        GC.Player.Data.Save();
    }


    public DropDiamonds Diamond3D
    {
        get
        {
            return m_Diamond3D;
        }
    }
}
