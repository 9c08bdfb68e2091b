/*
 * Runs the base manager's GC_Init, then logs one success line to GC.Trace; nothing store-specific
 * happens here.
 */
namespace PelveVia.Store
{
    /// <summary>
    /// Store manager.
    /// </summary>
    public class GC_StoreManager : GC_BaseManager
    {
        public override void GC_Init()
        {
            base.GC_Init();

            GC.Trace.Log("PelveViaFramework:Platform <Store> Init Success!");
        }
    }
}
