/*
 * Finds the camera rig and the sound engine under the Director's own transform during GC_Init and
 * exposes them through read-only properties. The fixed paths are Cameraman, Cameraman/Camera with
 * GC_Camera, Cameraman/Capture Camera with Camera, and Sound with GC_SoundEngineer. Every property
 * returns null until GC_Init has run.
 */
using UnityEngine;

namespace PelveVia.Director
{
    /// <summary>
    /// GC导演管理器：管理摄像头与声音引擎
    /// </summary>
    public class GC_DirectorManager : GC_BaseManager
    {
        #region 管理器管理
        // 摄影师 Transform
        private Transform m_Cameraman;

        // 主摄像机组件
        private GC_Camera m_Cam;

        // 截图摄像头
        private Camera m_CaptureCamera;

        // 声音引擎
        private GC_SoundEngineer m_SoundEngineer;
        #endregion

        #region 初始化

        /// <summary>
        /// 导演管理器初始化函数
        /// </summary>
        public override void GC_Init()
        {
            // The base initialization runs before any child lookup.
            base.GC_Init();

            // 摄影师 Transform
            m_Cameraman = T.Find("Cameraman");

            // 主摄像机组件
            m_Cam = T.Find("Cameraman/Camera").GetComponent<GC_Camera>();
            
            // 截图摄像头
            m_CaptureCamera = T.Find("Cameraman/Capture Camera").GetComponent<Camera>();
            
            // 声效引擎
            m_SoundEngineer = T.Find("Sound").GetComponent<GC_SoundEngineer>();

            // Logs through GC.Trace, which GC sets up before the Director.
            GC.Trace.Log("PelveViaFramework:Runtime <Director> Init Success!");
        }
        #endregion

        #region 属性

        /// <summary>
        /// 摄像师
        /// </summary>
        public Transform Cameraman
        {
            get
            {
                return m_Cameraman;
            }
        }

        /// <summary>
        /// GC 摄像机
        /// </summary>
        public GC_Camera Cam
        {
            get
            {
                // Game.IntoHome widens this camera's distance on narrow screens, so this reference
                // must be set before the home screen opens.
                return m_Cam;
            }
        }

        /// <summary>
        /// 截图 摄像机
        /// </summary>
        public Camera CaptureCamera
        {
            get
            {
                return m_CaptureCamera;
            }
        }

        /// <summary>
        /// GC 声音引擎
        /// </summary>
        public GC_SoundEngineer Sound
        {
            get
            {
                return m_SoundEngineer;
            }
        }
        #endregion
    }
}
