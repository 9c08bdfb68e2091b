using PelveVia.UI;

namespace PelveVia.GameSetting
{
    /// <summary>
    /// The game setting form.
    /// </summary>
    public class GC_UIGameSetting : GC_UIForm
    {
    }
}
