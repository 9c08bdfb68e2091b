using UnityEngine;

/// <summary>
/// Base of the framework's components: cached T, G and RT; OnUpdate every frame (or every fixed step
/// with IsFixedUpdate) and OnElapseUpdate every ElapseTime seconds until ElapseQuit. While the game is
/// paused (GC_Game.isGamePause) both wait, except for the seconds given to GamePauseContinueToRun.
/// </summary>
public class GC_Entity : MonoBehaviour
{
    private Transform m_T;

    private GameObject m_G;

    private float m_ElapseTime;

    private float m_ElapseCount;

    private bool m_IsElapseQuit;

    private bool m_IsFixedUpdate;

    private float m_ContinueToRunUntil;

    public Transform T
    {
        get
        {
            if (m_T == null)
            {
                m_T = transform;
            }
            return m_T;
        }
    }

    public GameObject G
    {
        get
        {
            if (m_G == null)
            {
                m_G = gameObject;
            }
            return m_G;
        }
    }

    public RectTransform RT
    {
        get { return T as RectTransform; }
    }

    /// <summary>
    /// 本地化语言
    /// </summary>
    public PelveVia.Localization.GC_LocalizationManager Localization
    {
        get { return GC.Localization; }
    }

    /// <summary>
    /// Seconds between OnElapseUpdate calls; setting it starts them again after ElapseQuit.
    /// </summary>
    public float ElapseTime
    {
        set
        {
            m_ElapseTime = value;
            m_ElapseCount = 0;
            m_IsElapseQuit = false;
        }
    }

    /// <summary>
    /// Runs OnUpdate and OnElapseUpdate in FixedUpdate instead of Update.
    /// </summary>
    public bool IsFixedUpdate
    {
        set { m_IsFixedUpdate = value; }
    }

    public virtual void Awake()
    {
        m_T = transform;
        m_G = gameObject;
    }

    public virtual void Update()
    {
        if (!m_IsFixedUpdate)
        {
            Tick();
        }
    }

    private void FixedUpdate()
    {
        if (m_IsFixedUpdate)
        {
            Tick();
        }
    }

    private void Tick()
    {
        if (GC_Game.isGamePause && Time.realtimeSinceStartup > m_ContinueToRunUntil)
        {
            return;
        }

        OnUpdate();

        if (m_ElapseTime > 0 && !m_IsElapseQuit)
        {
            m_ElapseCount += Time.deltaTime;
            if (m_ElapseCount >= m_ElapseTime)
            {
                m_ElapseCount = 0;
                OnElapseUpdate();
            }
        }
    }

    /// <summary>
    /// 每帧逻辑
    /// </summary>
    public virtual void OnUpdate()
    {
    }

    /// <summary>
    /// 固定间隔逻辑（ElapseTime）
    /// </summary>
    public virtual void OnElapseUpdate()
    {
    }

    /// <summary>
    /// Stops OnElapseUpdate until ElapseTime is set again.
    /// </summary>
    public void ElapseQuit()
    {
        m_IsElapseQuit = true;
    }

    /// <summary>
    /// Keeps the updates running for the given seconds while the game is paused.
    /// </summary>
    public void GamePauseContinueToRun(int seconds)
    {
        m_ContinueToRunUntil = Time.realtimeSinceStartup + seconds;
    }
}
