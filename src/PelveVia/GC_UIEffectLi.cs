/*
 * A timed UI effect step driven by repeated Update calls. The first Update runs EffectBegin and
 * plays the sound. Each Update then calls EffectUpdate and spends one life, and at zero life the
 * step pauses and calls EffectEnd; with life 120, EffectEnd runs on the 120th Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia {
	namespace UI {
		[System.Serializable]
		public class GC_UIEffectLi {
			public string title = "UI Effect Li";
			public int effectId;
			public RectTransform rt;
			public Vector3 initScale;
			public Vector2 initPos;
			public Color initColor;
			public int life = 120;
			public string sound = "";
			private int m_Count = 1;
			private bool m_IsPause = false;
			private bool m_IsNeverStop = false;
			/// <summary>
			/// Assigning an effect registers this step with it, and the setter is the only access.
			/// </summary>
			public GC_UIEffect Effect {
				set { value.AddEffect (this); }
			}
			public virtual void SetTarget(RectTransform _rt, Vector3 _initPos, Vector3 _initScale, Color _initColor){
				rt = _rt;
				initPos = _initPos;
				initScale = _initScale;
				initColor = _initColor;
			}
			public virtual void Update(){
				if (!m_IsPause) {
					m_Count--;
					// m_Count starts at 1, so the begin step fires on the very first unpaused
					// Update and never again.
					if (m_Count <= 0) {
						if (m_Count == 0) {
							EffectBegin ();
							if(sound != "") GC.Director.Sound.Play (sound);
						}
						EffectUpdate ();
						// With IsNeverStop set, life is never spent, so the step runs EffectUpdate
						// until something pauses it.
						if(!m_IsNeverStop) life--;
						// Unpausing after the end leaves life at zero or below, so the next Update
						// calls EffectUpdate and EffectEnd once more.
						if (life <= 0) {
							m_IsPause = true;
							EffectEnd ();
						}
					}
				}
			}

			public bool IsNeverStop {
				get {
					return m_IsNeverStop;
				}
				set {
					m_IsNeverStop = value;
				}
			}

			public bool IsPause {
				get {
					return m_IsPause;
				}
				set {
					m_IsPause = value;
				}
			}

			public virtual void EffectBegin(){}
			public virtual void EffectUpdate(){}
			public virtual void EffectEnd(){}
		}
	}
}
