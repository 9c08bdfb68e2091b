/// <summary>
/// Springs the object's scale towards a target.
/// </summary>
public class Damping : GC_Entity
{
    public void SetScaleTo(float scale)
    {
    }
}
