using PelveVia.UI;

/// <summary>
/// A number text that runs towards its new value.
/// </summary>
public class UI_LerpNumber : GC_UIWeiget
{
    private float m_Num;
    private int m_Zeroize;
    private string m_ZeroColor = "";
    private string m_Prefix = "";

    public float Num
    {
        set { m_Num = value; }
    }

    public int Zeroize
    {
        set { m_Zeroize = value; }
    }

    public string ZeroColor
    {
        set { m_ZeroColor = value; }
    }

    public string Prefix
    {
        set { m_Prefix = value; }
    }

    public void SetNum(float num, bool isLerp)
    {
    }

    public void OpenEffect()
    {
    }
}
