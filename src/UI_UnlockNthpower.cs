using PelveVia.UI;

/// <summary>
/// Shows the highest unlocked power of two during a round.
/// </summary>
public class UI_UnlockNthpower : GC_UIWeiget
{
    public void Reset()
    {
    }

    public void Unlock()
    {
    }
}
