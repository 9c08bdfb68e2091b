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

        private float f_UpdateInterval = 0.5f;//间隔时间
        private float f_LastInterval; //计时开始到现在
        private int i_Frames = 0; //帧数
        private float f_Fps;

        private void Start()
        {
            f_LastInterval = Time.realtimeSinceStartup;
            i_Frames = 0;
        }

        private void Update()
        {
            ++i_Frames;
            // FPS is recalculated only after 0.5 s of real time, as frames divided by the seconds
            // elapsed, e.g. 30 frames in 0.5 s gives 60. realtimeSinceStartup ignores timeScale.
            if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
            {
                f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
                i_Frames = 0;
                f_LastInterval = Time.realtimeSinceStartup;
            }

            // The text is written every frame, but the value only changes once per interval.
            txt.text = "FPS:" + f_Fps.ToString("f2");
        }


    }
}
