/*
 * Reward screen controller that sends the replay and home buttons to one handler, which asks
 * Game.Gm to replay or return home. Other panels read awordDiamond through it.
 */
using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

  

public class UI_Aword : GC_UIWeiget
{
    public GC_UIButton      replayerBtn;
    public GC_UIButton      backHomeBtn;
    public UI_AwordDiamond  awordDiamond;
    public UI_GameCapture   gameCapture;

    // Use this for initialization
    void Start()
    {
        replayerBtn.ClickListener                   += Btn_ClickListener;
        backHomeBtn.ClickListener                   += Btn_ClickListener;
    }

    private void Btn_ClickListener(GC_UIButton e)
    {
        if (e == replayerBtn)
        {
            Game.Gm.Replay();
        }
        else if (e == backHomeBtn)
        {
            Game.Gm.IntoHome();
        }
    }

}
