/*
 * One card in the card-statistics grid. Open sets the digit sprite, starts a delayed bounce, and
 * shows the counts as "x{cut}/{graded}" with the graded count in red. Setting IsLock to true greys
 * the card, shows its lock icon and hides the text; setting false changes nothing.
 */
using UnityEngine;


using UnityEngine.UI;
using PelveVia;
using PelveVia.UI;

public class UI_CardStatLi : GC_UIWeiget {
    //CardStatLiUI
    public const string TAG = "UI CardStat Li";

    public Image icon;
    public Text text;

    /// <summary>
    /// sn is the one-based card number and selects the "Digit" sprite, such as Digit7.
    /// </summary>
    public void Open(int sn, int cutSum, int cutStar)
    {
        icon.sprite = GC_Atlas.GetSprite("MainUI", "Digit" + sn);

        PelveVia.UI.GC_UIEffect ue = GC_UIEffect.Get(G);
        GC_UIEffectDamping uedamping = new GC_UIEffectDamping(ue);
        uedamping.Damping(new Vector2(20, 20), 0.75f);
        // Later cards start later, so card 7 waits 0.7 s.
        ue.InvRun(sn * 0.1f);

        text.text = "x" + cutSum + "/<color=#cc0000>" + cutStar + "</color>";
    }

    /// <summary>
    /// Only true is handled, so a locked card stays locked for the life of the object.
    /// </summary>
    public bool IsLock
    {
        set
        {
            if (value)
            {
                Color c = new Color(0.8f, 0.8f, 0.8f);
                T.Find("Bg").GetComponent<Image>().color = c;
                T.Find("Lock").gameObject.SetActive(true);
                text.gameObject.SetActive(false);
            }
        }
    }


}
