/*
 * Plays one sound clip loaded from Resources and fades its volume step by step. Load must come
 * first, because it creates the AudioSource that the other members use. FadeOut and FadeIn set a
 * status and a step size, and OnUpdate moves the volume by that step each call, stopping the sound
 * when a fade-out reaches zero and ending a fade-in once the volume passes the remembered initial
 * volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PelveVia.Director{
    public class GC_Sound : GC_Entity
    {
        private string m_SoundTag = "Sound";
        private AudioClip m_Clip;
        private AudioSource m_Source;

        /// <summary>
        /// Volume change per OnUpdate call, not per second, so fade length depends on how often
        /// OnUpdate runs.
        /// </summary>
        private float m_Speed = 0.01f;
        
        //-1. 静止状态，1.淡出，2.淡入
        private int m_Status = -1;

        //音量大小
        private float m_Volume = 0;
        /// <summary>
        /// Fade-in target; taken from the new source's volume in Load and overwritten by the Volume
        /// setter.
        /// </summary>
        private float m_InitVolume = 0;
        public void Load(string key)
        {
            m_SoundTag = key;
            m_Clip = (AudioClip)Resources.Load ("Sound/"+key,typeof(AudioClip));
            // Adds another AudioSource on every call, and a missing "Sound/" + key resource leaves
            // the clip null.
            m_Source = gameObject.AddComponent<AudioSource> ();
            m_Source.clip = m_Clip;

            m_InitVolume = m_Source.volume;
        }
        public string SoundTag
        {
            get{ return m_SoundTag;}
            set{ m_SoundTag = value;}
        }
        GC_SoundType m_SoundType = GC_SoundType.Sound;
        public GC_SoundType SoundType
        {
            get{ return m_SoundType;}
            set{ m_SoundType = value;}

        }
        public void Play()
        {
            gameObject.SetActive (true);
            m_Source.Play();
            // Fades count from here, so FadeIn starts at whatever volume the source currently has.
            m_Volume = m_Source.volume;

        }

        public void Stop()
        {
            gameObject.SetActive (false);
            m_Source.Stop ();

        }

        /// <summary>
        /// 3d声音
        /// </summary>
        /// <value>The spatial blend.</value>
        public float SpatialBlend
        {
            set{ m_Source.spatialBlend = value;}
        }
        /// <summary>
        /// 停止变小时距离
        /// </summary>
        /// <value>The minimum distance.</value>
        public float MinDistance
        {
            set{ m_Source.minDistance = value;}
        }
        /// <summary>
        /// 停止变化时距离
        /// </summary>
        /// <value>The maximum distance.</value>
        public float MaxDistance
        {
            set{ m_Source.maxDistance = value;}
        }
        /// <summary>
        /// 音量
        /// </summary>
        /// <value>The volume.</value>
        public float Volume
        {
            set{ m_Source.volume = m_Volume=m_InitVolume = value;}
        }
        /// <summary>
        /// 是否循环
        /// </summary>
        /// <value><c>true</c> if loop; otherwise, <c>false</c>.</value>
        public bool Loop
        {
            set{ m_Source.loop = value;}
        }
        /// <summary>
        /// 音波的大小
        /// </summary>
        /// <value>The doppler level.</value>
        public float DopplerLevel
        {
            set{ m_Source.dopplerLevel = value;}
        }

        public void FadeOut(float speed=0.02f)
        {
            m_Status = 1;
            m_Speed = speed;
        }
        public void FadeIn(float speed=0.02f)
        {
            m_Status = 2;
            m_Speed = speed;
            Play ();
        }
        public override void OnUpdate ()
        {
            if(m_Status==1){
                // Example: from 1 with speed 0.02 the volume reaches 0 after about 50 updates,
                // then Stop deactivates the object.
                m_Volume -= m_Speed;
                m_Source.volume = m_Volume;
                if(m_Volume<=0){
                    m_Status = -1;
                    Stop ();
                }
            }else if(m_Status==2){
                m_Volume += m_Speed;
                m_Source.volume = m_Volume;
                // Strictly greater, so the fade ends one step past m_InitVolume rather than
                // exactly on it.
                if(m_Volume>m_InitVolume){
                    m_Status = -1;
                }
            }
        }
    }
}
