/*
 * The card-statistics panel of the game-over sequence. On Start it builds the panel and hooks the
 * next button, which moves UI_Gameover to its next panel. Open plays a sound, staggers title
 * animations, and lays out 20 card rows in a grid of two rows of ten. Each card shows its count
 * stats, and cards at or above the unlocked power are locked.
 */
using UnityEngine;



using UnityEngine.UI;
using PelveVia;
using PelveVia.Director;
using PelveVia.UI;

public class UI_CardStat : GC_UIWeiget {
    //CardStatUI

    public GC_UIButton nextBtn;

    void Start()
    {
        Open();
        nextBtn.ClickListener += NextBtn_ClickListener;
    }

    /// <summary>
    /// Unsubscribes before advancing, so a second click does nothing.
    /// </summary>
    private void NextBtn_ClickListener(GC_UIButton e)
    {
        e.ClickListener -= NextBtn_ClickListener;
        UI_Gameover.UI.Next();
    }

    public void Open()
    {
        //! 开启版面音效
        if (GC.GameSetting.Setting.soundEffect)
        {
            GC.Director.Sound.Play("Success1", GC_SoundType.Sound);
        }

        Transform t0 = T.Find("Title");


        // Title children animate 0.1 s apart.
        int titleLen = t0.childCount;
        for (int i = 0; i < titleLen; ++i)
        {
            PelveVia.UI.GC_UIEffect ue = GC_UIEffect.Get(t0.GetChild(i).gameObject);
            GC_UIEffectDamping uedamping = new GC_UIEffectDamping(ue);
            uedamping.Damping(Vector2.zero, 3f);
            ue.InvRun(i * 0.1f);
        }


        // Cards with a one-based number above this value are locked: a power of 5 leaves cards 1–5
        // unlocked.
        int nthPower = (int)GameData.Data.Now.unlockNthPower;

        float itemWidth = 100;
        float itemHeight = 140;
        // -450 centers ten 100-wide columns around x = 0.
        float startX = -4.5f * itemWidth;


        Transform t = T.Find("Cards");

        for (int i = 0; i < 20; ++i)
        {
            Vector2 p = Vector2.zero;
            // Card i = 13 goes to column 3 and row 1: x = -450 + 300 = -150, y = 70 - 140 = -70.
            p.x = startX + (i % 10) * itemWidth;
            p.y = itemHeight / 2 - (i / 10) * itemHeight;

            UI_CardStatLi uc = GC.UI.GetWeiget("UI CardStat Li").GetComponent<UI_CardStatLi>();
            uc.RT.anchoredPosition = p;
            uc.T.SetParent(t, false);
            // The stat arrays are indexed from 1, so they need at least 21 entries.
            uc.Open(i + 1, (int)GameData.Data.Now.cutDigitStat[i + 1], (int)GameData.Data.Now.cutDigitStat_Graded[i + 1]);
            if (i >= nthPower)
            {
                uc.IsLock = true;
            }
        }
    }
}
