namespace PelveVia.Store
{
    /// <summary>
    /// Store manager.
    /// </summary>
    public class GC_StoreManager : GC_BaseManager
    {
    }
}
