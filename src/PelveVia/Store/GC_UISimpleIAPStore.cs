using PelveVia.UI;

namespace PelveVia.Store
{
    /// <summary>
    /// The in-app purchase store form.
    /// </summary>
    public class GC_UISimpleIAPStore : GC_UIForm
    {
        public const string TAG = "UI/Store/UI Simple IAP Store";
    }
}
