namespace PelveVia.Rank
{
    /// <summary>
    /// Online ranking manager.
    /// </summary>
    public class GC_UIRankingManager : GC_BaseManager
    {
    }
}
