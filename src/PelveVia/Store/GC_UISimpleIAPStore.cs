using PelveVia.UI;

namespace PelveVia.Store
{
    /// <summary>
    /// The in-app purchase store form.
    /// </summary>
    public class GC_UISimpleIAPStore : GC_UIForm
    {
    }
}
