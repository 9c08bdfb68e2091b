/*
 * Plays and caches sounds by tag. Each tag gets one GameObject with a GC_Sound. It is created on
 * the first AddSound, placed under a child named after the sound type, loaded by tag and kept in a
 * list. Later calls to AddSound, GetSound, Play and Stop find it by linear search on SoundTag. The
 * effects switch is read from game settings in Start and gates only Play; AddSound still returns
 * sounds when it is off, which is how Game starts music.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelveVia.Director
{
    public class GC_SoundEngineer : GC_Entity
    {
        /// <summary>
        /// 单例模式
        /// </summary>
        private static GC_SoundEngineer m_Instance;

        // 声音源集合
        private List<GC_Sound> m_AudioSources;

        // 声音开关开
        private bool m_IsSoundActive = true;


        /// <summary>
        /// 单例
        /// </summary>
        public static GC_SoundEngineer Instance
        {
            get
            {
                return m_Instance;
            }
        }

        public override void Awake()
        {
            base.Awake();
            // The static instance is set in Awake, so it points to the most recently awakened
            // engineer.
            m_Instance = this;

            m_AudioSources = new List<GC_Sound>();
        }

        void Start()
        {
            // Reads GC.GameSetting, which GC fills during its Awake.
            m_IsSoundActive = GC.GameSetting.Setting.soundEffect;
        }

        /// <summary>
        /// <para> 添加声音前检查父级目录 </para>
        /// </summary>
        /// <param name="_SoundType"></param>
        private Transform AddSoundCheckParent(GC_SoundType _SoundType)
        {
            // The lookup uses the enum name as the child name, for example Music. If no child has
            // that name, Find returns null and the new sound is placed at the scene root.
            return T.Find(_SoundType.ToString());
        }

        /// <summary>
        /// 声效引擎是否可用
        /// </summary>
        public bool SoundActive
        {
            get
            {
                return m_IsSoundActive;
            }
            set
            {
                m_IsSoundActive = value;
            }
        }

        /// <summary>
        /// 播放
        /// <para> _tag：声音标识 </para>
        /// </summary>
        /// <param name="_SoundType"> 类型 <para> 默认为 Sound类型 </para></param>
        public void Play(string _tag, GC_SoundType _SoundType = GC_SoundType.Sound)
        {
            // This switch also silences Music-type sounds started through Play.
            if (!m_IsSoundActive)
            {
                return;
            }

            // 创建 <Sound>
            GC_Sound aAudioSource = AddSound(_tag, _SoundType);

            // 检查声音对象是否为空
            if (aAudioSource != null)
            {
                // 播放
                aAudioSource.Play();
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        /// <param name="_tag"></param>
        public void Stop(string _tag)
        {
            // 遍历
            for (int i = 0, max = m_AudioSources.Count; i < max; i++)
            {
                // Stops only the first match; AddSound keeps one object per tag, so that is
                // normally the only one.
                if (m_AudioSources[i].SoundTag == _tag)
                {
                    m_AudioSources[i].Stop();
                    break;
                }
            }
        }

        /// <summary>
        /// 停止所有背景音
        /// </summary>
        public void StopAllMusic()
        {
            // Works from the Music child in the hierarchy rather than the list, and fades sounds
            // out instead of removing them, so a later AddSound reuses them.
            Transform parent = T.Find(GC_SoundType.Music.ToString());
            for (int i = 0; i < parent.childCount; i++)
            {
                parent.GetChild(i).GetComponent<GC_Sound>().FadeOut(0.01f);
            }
        }

        /// <summary>
        /// <para> 添加声音 </para>
        /// <para> _tag：声音标识 </para>
        /// </summary>
        /// <param name="_SoundType"> 类型 <para> 默认为 Sound类型 </para></param>
        public GC_Sound AddSound(string _tag, GC_SoundType _SoundType = GC_SoundType.Sound)
        {
            GC_Sound aAudioSource = null;
            // 遍历数组尝试获取已缓存的 'GC_Sound'
            for (int i = 0, max = m_AudioSources.Count; i < max; i++)
            {
                // The match is by tag alone, so a tag first created as a Sound stays under the
                // Sound parent even if it is later requested as Music.
                if (m_AudioSources[i].SoundTag == _tag)
                {
                    aAudioSource = m_AudioSources[i];
                    break;
                }
            }
            // 如果没有缓存则新建
            if (aAudioSource == null)
            {
                // 新建对象 并挂载 'GC_Sound' 
                aAudioSource = new GameObject(_tag).AddComponent<GC_Sound>();
                // 指示父级
                aAudioSource.transform.SetParent(AddSoundCheckParent(_SoundType));
                // 加载音效
                aAudioSource.Load(_tag);
                // 添加
                m_AudioSources.Add(aAudioSource);
            }
            return aAudioSource;
        }

        /// <summary>
        /// 获取 声音组件
        /// </summary>
        /// <param name="_tag"></param>
        /// <returns></returns>
        public GC_Sound GetSound(string _tag, GC_SoundType _SoundType = GC_SoundType.Sound)
        {
            // The type argument is ignored. The method returns null for a tag that has never been
            // added, and Game checks for that before fading.
            GC_Sound aAudioSource = null;
            for (int i = 0, max = m_AudioSources.Count; i < max; i++)
            {
                if (m_AudioSources[i].SoundTag == _tag)
                {
                    aAudioSource = m_AudioSources[i];
                    break;
                }
            }
            return aAudioSource;
        }
    }
}
