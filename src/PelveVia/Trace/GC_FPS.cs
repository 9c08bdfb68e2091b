/*
 * Displays the frame rate in a Text, averaged over windows of about half a second of real time and
 * refreshed every frame.
 */
using PelveVia.Event;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.Trace
{
    /// <summary>
    /// FPS
    /// </summary>
    public class GC_FPS : MonoBehaviour
    {
        public Rect pos;
        public Text txt;

        private float m_UpdateInterval = 0.5f;//间隔时间
        private float m_LastInterval; //计时开始到现在
        private int m_Frames = 0; //帧数
        private float m_Fps;

        private void Start()
        {
            m_LastInterval = Time.realtimeSinceStartup;
            m_Frames = 0;
        }

        private void Update()
        {
            ++m_Frames;
            if (Time.realtimeSinceStartup > m_LastInterval + m_UpdateInterval)
            {
                // Frames divided by elapsed seconds, e.g. 31 frames over 0.52 s gives about 59.6.
                // The text shows the last value to two decimals, and 0.00 until the first window
                // ends.
                m_Fps = m_Frames / (Time.realtimeSinceStartup - m_LastInterval);
                m_Frames = 0;
                m_LastInterval = Time.realtimeSinceStartup;
            }

            txt.text = "FPS:" + m_Fps.ToString("f2");
        }


    }
}
