public class GC_Game : GC_Entity
{
    /// <summary>
    /// Static flag checked by GameEntity. While it is true, per-frame and interval game logic is
    /// skipped.
    /// </summary>
    public static bool isGamePause = false;
}
