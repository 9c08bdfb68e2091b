/// <summary>
/// Manager base class whose virtual GC_Init does nothing unless overridden.
/// </summary>
public class GC_BaseManager : GC_Entity
{
    public virtual void GC_Init() { }
}
