/*
 * Runs a small list of UI effects on one object. Get makes sure the object has this component,
 * Awake records its starting scale, position and colour, and AddEffect hands those values to each
 * effect as it is stored. Effects sit idle until Run clears the pause flag, after which Update
 * calls each stored effect's Update every frame. InvRun hides the object and runs it after a
 * delay.
 */
using UnityEngine;

namespace PelveVia.UI
{
    [System.Serializable]
    public class GC_UIEffect : GC_Entity
    {
        public GC_UIEffectLi[] m_EffectList;

        private Vector3 m_InitScale;

        private Vector2 m_InitPos;

        private Color m_InitColor;

        private int m_Total;

        private bool m_IsEffectPause = true;

        public static GC_UIEffect Get(GameObject g)
        {
            // Activating first lets Awake run, whether on AddComponent or on a component that was
            // inactive, so the starting values are captured before the caller adds effects.
            g.SetActive(true);
            GC_UIEffect effect = g.GetComponent<GC_UIEffect>();
            if (effect == null)
            {
                effect = g.AddComponent<GC_UIEffect>();
            }
            return effect;
        }

        public override void Awake()
        {
            base.Awake();
            m_InitScale = RT.localScale;
            m_InitPos = RT.anchoredPosition;
            if (RT.GetComponent<UnityEngine.UI.Image>() != null)
            {
                m_InitColor = RT.GetComponent<UnityEngine.UI.Image>().color;
            }
            // When both an Image and a RawImage are present, the RawImage colour wins.
            if (RT.GetComponent<UnityEngine.UI.RawImage>() != null)
            {
                m_InitColor = RT.GetComponent<UnityEngine.UI.RawImage>().color;
            }
            m_EffectList = new GC_UIEffectLi[10];
        }

        #region 添加效果
        /// <summary>
        /// 添加效果
        /// </summary>
        /// <param name="e"></param>
        public void AddEffect(GC_UIEffectLi e)
        {
            // Every effect gets the values taken in Awake, not the object's current state.
            e.SetTarget(RT, m_InitPos, m_InitScale, m_InitColor);
            if (m_EffectList == null)
            {
                m_EffectList = new GC_UIEffectLi[10];
            }
            bool autoAdd = true;
            for (int i = 0; i < m_Total; i++)
            {
                // An effect whose effectId is already listed replaces the older one; new ids fill
                // up to 10 slots, and any beyond that are dropped.
                if (m_EffectList[i].effectId == e.effectId)
                {
                    m_EffectList[i] = e;
                    autoAdd = false;
                    break;
                }
            }
            if (autoAdd)
            {
                if (m_Total < 10)
                {
                    m_EffectList[m_Total] = e;
                    m_Total++;
                }
            }
        }
        #endregion

        /// <summary>
        /// 运行效果
        /// </summary>
        public void Run()
        {
            m_IsEffectPause = false;
            G.SetActive(true);
            GamePauseContinueToRun(9999);
        }

        /// <summary>
        /// 延迟运行效果
        /// </summary>
        /// <param name="time"></param>
        public void InvRun(float time)
        {
            // Hidden during the wait; Run shows it again.
            G.SetActive(false);
            Invoke("Run", time);
        }

        public override void Update()
        {
            if (!m_IsEffectPause)
            {
                for (int i = 0; i < m_Total; i++)
                {
                    m_EffectList[i].Update();
                }
            }
        }

    }
}
