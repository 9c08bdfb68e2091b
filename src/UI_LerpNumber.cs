using PelveVia.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number text that runs towards its new value.
/// </summary>
public class UI_LerpNumber : GC_UIWeiget
{
    private float m_Num;
    private float m_ShowNum;
    private int m_Zeroize;
    private string m_ZeroColor = "";
    private string m_Prefix = "";
    private Text m_Text;

    public override void Awake()
    {
        base.Awake();
        m_Text = GetComponent<Text>();
    }

    public float Num
    {
        set
        {
            m_Num = value;
            // No easing runs towards the number already shown, so it is shown at once.
            if (m_ShowNum == value)
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// Pads the number with leading zeros up to this many digits.
    /// </summary>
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

    /// <summary>
    /// Sets the number; at once, it is shown without easing.
    /// </summary>
    public void SetNum(float num, bool isAtOnce)
    {
        m_Num = num;
        if (isAtOnce)
        {
            m_ShowNum = num;
            Refresh();
        }
    }

    public void OpenEffect()
    {
        GC_UIEffect effect = GC_UIEffect.Get(G);
        new GC_UIEffectDamping(effect).Damping(Vector2.zero, 1.5f);
        effect.Run();
    }

    public override void OnUpdate()
    {
        if (m_ShowNum != m_Num)
        {
            // Closes a fifth of the gap each update and lands within one.
            m_ShowNum = Mathf.Abs(m_Num - m_ShowNum) < 1 ? m_Num : Global.Lerp(m_ShowNum, m_Num, 0.2f);
            Refresh();
        }
    }

    private void Refresh()
    {
        int n = (int)m_ShowNum;
        string s = Mathf.Abs(n).ToString();
        string zero = s.Length < m_Zeroize ? new string('0', m_Zeroize - s.Length) : "";
        if (zero != "" && m_ZeroColor != "")
        {
            zero = "<color=" + m_ZeroColor + ">" + zero + "</color>";
        }
        m_Text.text = m_Prefix + (n < 0 ? "-" : "") + zero + s;
    }
}
