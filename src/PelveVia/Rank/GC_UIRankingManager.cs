namespace PelveVia.Rank
{
    /// <summary>
    /// Online ranking manager.
    /// </summary>
    public class GC_UIRankingManager : GC_BaseManager
    {
        public override void GC_Init()
        {
            base.GC_Init();

            GC.Trace.Log("PelveViaFramework:Platform <Ranking> Init Success!");
        }

        /// <summary>
        /// Opens the online ranking of GC.Config.ranking[0].
        /// </summary>
        public void OpenUI()
        {
            GC.UI.Open(GC_UIRanking.TAG);
        }
    }
}
