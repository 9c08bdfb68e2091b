/// <summary>
/// The 3D home menu: opens, closes and jumps to a named page.
/// </summary>
public class HomeMenu : GC_Entity
{
    public void Open()
    {
    }

    public void Close()
    {
    }

    public void MenuJump(string menu)
    {
    }
}
