/*
 * Game playback panel that slides in after half a second, shows a thumbnail of the game and offers
 * a button to replay the last recording. Playback works only on iPhone; other platforms get an
 * error tip.
 */
using System;
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;


public class UI_GameCapture : GameEntity
{
    public GC_UIButton    btn;
    public Image    img;

    void Start()
    {

        GC_UIEffect effect = GC_UIEffect.Get(G);
        GC_UIEffectDamping effectDamping = new GC_UIEffectDamping(effect);
        effectDamping.Damping(new Vector2(0, 100), 1f, 0.1f, 0.9f);
        effect.InvRun(0.5f);
        
        // Takes the lower-left rectangle of Thumb, half the screen size in each direction: a
        // 1080×1920 screen gives 540×960.
        img.sprite                  = UnityEngine.Sprite.Create(CardEmitter.Ce.Thumb, new Rect(0, 0, Screen.width / 2, Screen.height / 2), Vector2.zero);

        btn.Title                   = GC.Localization.Dict.GetDictByTag("game.gamePlayback");
        btn.ClickListener           += Btn_ClickListener;

    }

    private void Btn_ClickListener(GC_UIButton e)
    {
        if (GC_Utility.ClientSystem.Platform() == GC_Utility.ClientSystem.Iphone)
        {
            EveryPlayController.Instance.PlayLastRecording();
        }
        else
        {
            GC_UITips.Tips("Only support iphone!", 3f, TipsStyle.Error, TipsPos.Bottom);
        }
    }

    private void PhotoWall_CloseListener(GC_UIForm e)
    {
        // Removes itself so it runs once per subscription, then shows again the 3D diamonds of the
        // panel held by the parent UI_Aword.
        e.closeListener             -= PhotoWall_CloseListener;

        T.parent.GetComponent<UI_Aword>().awordDiamond.Diamond3D.G.SetActive(true);
    }
    
}
