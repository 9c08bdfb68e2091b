using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the highest unlocked power of two during a round.
/// </summary>
public class UI_UnlockNthpower : GC_UIWeiget
{
    public Text text;

    public void Reset()
    {
        G.SetActive(true);
        Refresh();
    }

    public void Unlock()
    {
        Refresh();
        GC_UIEffect effect = GC_UIEffect.Get(G);
        new GC_UIEffectDamping(effect).Damping(Vector2.zero, 2f);
        effect.Run();
    }

    private void Refresh()
    {
        text.text = Mathf.Pow(2, GameData.Data.Now.unlockNthPower).ToString();
    }
}
