/*
 * Springs a UI element back to its rest position and scale. Damping sets the start offset and
 * coefficients and jumps the element there; each EffectUpdate then adds a spring pull toward
 * initPos and initScale to a velocity, scales that by friction and moves by it. With Damping((0,
 * 100), 1, 0.1, 0.9) the y offset goes 100, then 91 (speed -10 × 0.9), then about 74.7 (speed (-9
 * - 9.1) × 0.9), closing in as friction drains the speed.
 */
using UnityEngine;

namespace PelveVia.UI
{
    /// <summary>
    /// 阻尼动画
    /// </summary>
    public class GC_UIEffectDamping : GC_UIEffectLi
    {
        /// <summary>
        /// Taken from the type, so every instance shares one id, and AddEffect keeps only the
        /// latest damping effect on an object.
        /// </summary>
        public static readonly int EffectId = typeof(GC_UIEffectDamping).GetHashCode();
        private Vector2 m_DampingPos;

        private Vector3 m_DampingScale;

        private Vector2 m_DampingPosSpeed;

        private Vector3 m_DampingScaleSpeed;

        /// <summary>
        /// Used until Damping sets the coefficients; Damping's own defaults are 0.1 and 0.9.
        /// </summary>
        private float m_DampingSpring = 0.05f;

        private float m_DampingFriction = 0.91f;

        public GC_UIEffectDamping(GC_UIEffect effect)
        {
            this.title = "Damping";
            this.effectId = EffectId;
            this.Effect = effect;
        }

        #region 效果设置
        /// <summary>
        /// 设置阻尼位置
        /// </summary>
        /// <param name="_pos"></param>
        /// <param name="_spring">弹簧系数</param>
        /// <param name="_friction">摩擦力系数</param>
        public void Damping(Vector2 _pos, float _scale, float _spring = 0.1f, float _friction = 0.9f)
        {
            m_DampingSpring = _spring;
            m_DampingFriction = _friction;
            // The offset is relative to the rest position and the scale is a multiple of the rest
            // scale, so 1 leaves the size unchanged.
            m_DampingPos = this.initPos + _pos;
            m_DampingScale = this.initScale * _scale;
            // A new spring starts at rest, whatever the last one was still doing.
            m_DampingPosSpeed = Vector2.zero;
            m_DampingScaleSpeed = Vector3.zero;
            this.rt.localScale = m_DampingScale;
            this.rt.anchoredPosition = this.m_DampingPos;
        }
        #endregion

        public override void EffectUpdate()
        {
            base.EffectUpdate();

            #region 位置动画
            //获取当坐标
            Vector2 tempPos = this.rt.anchoredPosition;
            //计算弹簧力（目的坐标-当前坐标） * 弹簧系数
            m_DampingPosSpeed += (this.initPos - tempPos) * m_DampingSpring;
            //阻尼削弱
            m_DampingPosSpeed *= m_DampingFriction;
            //更新坐标
            tempPos += m_DampingPosSpeed;
            this.rt.anchoredPosition = tempPos;
            #endregion

            #region 缩放动画
            Vector3 tempScale = this.rt.localScale;
            m_DampingScaleSpeed += (this.initScale - tempScale) * m_DampingSpring;
            m_DampingScaleSpeed *= m_DampingFriction;
            tempScale += m_DampingScaleSpeed;

            this.rt.localScale = tempScale;
            #endregion
        }
    }

}
