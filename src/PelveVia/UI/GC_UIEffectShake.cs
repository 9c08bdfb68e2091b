/*
 * Shake effect for a UI element. Each EffectUpdate picks a random position and a uniform scale
 * around initPos and initScale, then either applies them at once or eases toward them. Shake sets
 * the strength, turns lerping on when shakeLerp is above zero, and resets the targets to the
 * initial values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.UI
{
    /// <summary>
    /// 抖动
    /// </summary>
    public class GC_UIEffectShake : GC_UIEffectLi
    {
        /// <summary>
        /// The hash code of this class's Type, used as the effect identifier for every instance.
        /// </summary>
        public static readonly int EffectId = typeof(GC_UIEffectShake).GetHashCode();

        //抖动的数量级与Scale的变化
        private float m_ShakePosLevel = 2;
        private float m_ShakeScaleLevel = 0.2f;

        //随机出最终坐标
        private Vector2 m_ShakePos;
        private Vector3 m_ShakeScale;

        public GC_UIEffectShake() {
            title = "shake";
            effectId = EffectId;
        }



        private bool m_IsShakeLerp;

        private int m_ShakeLerpCount;

        private int m_ShakeLerp = 10;

        private float m_ShakeLerpSpeed = 0.05f;

	    /// <summary>
	    /// 震动
	    /// </summary>
	    /// <param name="posLv">位置水平</param>
	    /// <param name="scaleLv">缩放水平</param>
	    /// <param name="shakeLerp">插值抖动的次数</param>
	    /// <param name="lerpSpeed">插值的速度</param>
        public void Shake(float posLv = 2f,float scaleLv = 0.2f,int shakeLerp = 0,float lerpSpeed = 0.05f) {
            effectId = EffectId;
			m_ShakePosLevel = posLv;
			m_ShakeScaleLevel = scaleLv;

            m_ShakePos = initPos;
            m_ShakeScale = initScale;

            m_ShakeLerp = shakeLerp;
            // With shakeLerp 0 the shake is direct, even if an earlier shake lerped.
            if (m_ShakeLerp > 0)
            {
                m_IsShakeLerp = true;
            }
            else
            {
                m_IsShakeLerp = false;
            }
            m_ShakeLerpSpeed = lerpSpeed;
        }

        public override void EffectUpdate()
        {
            base.EffectUpdate();
            // In lerp mode, position and scale close a lerpSpeed fraction of the remaining gap
            // each update; for example, 0.05 closes 5%. After shakeLerp updates a new target is
            // drawn, so the element drifts without settling on any one target.
            if (m_IsShakeLerp)
            {
                //插值抖动
				rt.anchoredPosition = Vector2.Lerp(rt.anchoredPosition, m_ShakePos, m_ShakeLerpSpeed);
                rt.localScale = Vector3.Lerp(rt.localScale,m_ShakeScale,m_ShakeLerpSpeed);
                m_ShakeLerpCount++;
                if (m_ShakeLerpCount >= m_ShakeLerp)
                {
                    m_ShakeLerpCount = 0;
                    ShakeRnd();
                }
            }
            else
            {
                //直接抖动
                ShakeRnd();
                rt.anchoredPosition = m_ShakePos;
                rt.localScale = m_ShakeScale;
            }
        }

        private void ShakeRnd()
        {
			//随机出震动后的 位置 ，缩放值，旋转角度 (需要固定的中心预留space 否则震动中 会出现 偏位问题。例如：特效中心为 [10,10] 左上角为[0,0] 右下角为 [20,20]; 震动偏移量至少要在 10个单位以上，否则会导致 边缘小于0 或者大于x的情况)
			m_ShakePos = initPos;
			// The difference of two uniform values lies in -1..1 and clusters near 0. So with
			// posLv 2, each axis moves at most 2 units either way.
			m_ShakePos.x += (UnityEngine.Random.value - UnityEngine.Random.value) * m_ShakePosLevel;
			m_ShakePos.y += (UnityEngine.Random.value - UnityEngine.Random.value) * m_ShakePosLevel;

	        m_ShakeScale = initScale;
			// One random offset is added to z, and the chained assignment copies that z to x and
			// y, so scale stays uniform based on initScale.z. For example, initScale 1 with
			// scaleLv 0.2 gives 0.8 to 1.2.
			m_ShakeScale.x = m_ShakeScale.y = m_ShakeScale.z += (UnityEngine.Random.value - UnityEngine.Random.value) * m_ShakeScaleLevel;
		}
	}
}
