/*
 * Switches the scene backdrop and the frozen overlay. ChangeScenery makes visible only the child
 * of Normal whose name matches the tag, and ActiveSceneryID returns the index of the first active
 * child, or 0 if none is active. Frozen shows the Frozen node and fades Ice in through _TintColor.
 * FrozenFinish fades it out, and a one-shot listener hides Frozen when the fade ends.
 */
using UnityEngine;
using PelveVia.Director;

public class Scenery : GameEntity
{
    public bool isOpenShadow;

    public bool isOpenKnifeMark;

    /// <summary>
    /// 改变场景
    /// </summary>
    /// <param name="t"> 场景Tag </param>
    public void ChangeScenery(string t)
    {
        for (int i = 0; i < T.Find("Normal").childCount; i++)
        {
            Transform child = T.Find("Normal").GetChild(i);
            // If no child has the given name, every backdrop is hidden.
            if (child.name != t)
                child.gameObject.SetActive(false);
            else
                child.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 活动的场景 ID
    /// </summary>
    public int ActiveSceneryID
    {
        get
        {
            int r = 0;
            for (int i = 0; i < T.Find("Normal").childCount; i++)
            {
                Transform child = T.Find("Normal").GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    r = i;
                    break;
                }
            }
            return r;
        }
    }

    /// <summary>
    /// 冰冻 场景
    /// </summary>
    public void Frozen()
    {
        T.Find("Frozen").gameObject.SetActive(true);

        Fade f = Fade.Get(T.Find("Frozen/Ice").gameObject);
        f.colorName = "_TintColor";
        // Fades to an alpha of 80/255, about 0.31, so the ice stays partly transparent.
        f.FadeIn(0.02f, 80f / 255f);
    }

    /// <summary>
    /// 冰冻结束场景
    /// </summary>
    public void FrozenFinish()
    {
        Fade f = Fade.Get(T.Find("Frozen/Ice").gameObject);
        f.FadeoutFinishListener += FadeoutFinishListener;
        f.colorName = "_TintColor";
        f.FadeOut(0.02f);
    }

    private void FadeoutFinishListener(Fade e)
    {
        // Removing the handler first keeps repeated FrozenFinish calls from stacking listeners on
        // the same Fade.
        e.FadeoutFinishListener -= FadeoutFinishListener;

        T.Find("Frozen").gameObject.SetActive(false);
    }
}
