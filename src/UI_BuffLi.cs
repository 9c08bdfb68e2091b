/*
 * A buff row that fills a progress bar over its duration and then hides itself. Setting Active to
 * true shows the row, empties the bar and records the start time. Each elapse update sets the bar
 * to the elapsed fraction. When that fraction reaches 1, the row deactivates, goes back to its
 * resting position, and asks the parent UI_Buff to refresh.
 */
using UnityEngine;


using UnityEngine.UI;
using PelveVia;

public class UI_BuffLi : PelveVia.UI.GC_UIWeiget
{
    //BuffLi

    public Image progressBar;

    private float m_Duration;

    private float m_Time;

    private Vector2 m_PosTo;

    /// <summary>
    /// ElapseTime is presumably the interval for OnElapseUpdate.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        ElapseTime = 0.05f;
    }

    /// <summary>
    /// Setting true restarts the timing from the current Time.time.
    /// </summary>
    public bool Active
    {
        set
        {
            if (value)
            {
                G.SetActive(true);
                progressBar.fillAmount = 0f;
                m_Time = Time.time;
            }
            else
            {
                // The parent must carry a UI_Buff component, or the Refresh call throws.
                G.SetActive(false);
                RT.anchoredPosition = new Vector2(0f, 50f);
                T.parent.GetComponent<UI_Buff>().Refresh();
            }
        }
    }

    public Vector2 Pos
    {
        set { RT.anchoredPosition = value; }
    }

    //持续时间设置访问器
    public float Duration
    {
        get { return m_Duration; }
        set{
            m_Duration = value;
        }
    }

    //Progressbar访问器
    public float P
    {
        set { progressBar.fillAmount = value; }
    }

    /// <summary>
    /// The fraction is elapsed time over Duration: 2.5 s into a 5 s buff gives 0.5, and at 5 s the
    /// row deactivates.
    /// </summary>
    public override void OnElapseUpdate()
    {
        float t = (Time.time - m_Time) / Duration;
        P = t;
        if (t >= 1f)
        {
            Active = false;
        }
    }
}
