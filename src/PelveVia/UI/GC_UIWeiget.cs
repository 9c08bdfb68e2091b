/*
 * UI widget that can pin itself to a 3D object on screen. Each Update, before the base update,
 * Following converts Follow3D's world position to a canvas position with Global.World2UIPoint and
 * m_Cam. When the target is VisibleDistance or farther from the camera, it parks the widget at
 * (9999, 9999) instead. FollowRefresh runs the same step on demand.
 */
using UnityEngine;

namespace PelveVia.UI
{
    /// <summary>
    /// UI控件
    /// </summary>
    public class GC_UIWeiget : GC_Entity
    {
        /// <summary>
        /// Parked position used to put the widget out of view without deactivating it.
        /// </summary>
        private Vector2 m_DisabledPos = new Vector2(9999, 9999);

        private float m_VisibleDistance = 100;

        private int m_Depth;

        public Transform Follow3D
        {
            get
            {
                return m_Follow3D;
            }
            set
            {
                m_Follow3D = value;
                // Takes the director's camera, so set Cam after Follow3D to use another one.
                m_Cam = GC.Director.Cam.Cam;
            }
        }

        public bool IsIntFollow
        {
            get
            {
                return m_IsIntFollow;
            }
            set
            {
                m_IsIntFollow = value;
            }
        }

        public Camera Cam
        {
            set
            {
                m_Cam = value;
            }
        }

        public int Depth
        {
            get
            {
                return m_Depth;
            }
            set
            {
                m_Depth = value;
            }
        }

        public float VisibleDistance
        {
            get
            {
                return m_VisibleDistance;
            }
            set
            {
                m_VisibleDistance = value;
            }
        }
        private Transform m_Follow3D;

        private bool m_IsIntFollow = false;

        private Camera m_Cam;

        public void FollowRefresh()
        {
                Following();
        }

        public override void Update()
        {
            Following();
            base.Update();
        }

        private void Following()
        {
            // Without a target the widget keeps its last position.
            if (m_Follow3D != null)
            {
                if (Vector3.Distance(m_Follow3D.position, m_Cam.transform.position) < m_VisibleDistance)
                {
                    Vector2 tempPos = Global.World2UIPoint(m_Follow3D, GC.UI.Canvas, m_Cam);
                    if (m_IsIntFollow)
                    {
                        // The cast truncates toward zero: (12.7, -3.4) becomes (12, -3).
                        tempPos.x = (int)tempPos.x;
                        tempPos.y = (int)tempPos.y;
                    }
                    RT.anchoredPosition = tempPos;
                }
                else
                {
                    RT.anchoredPosition = m_DisabledPos;
                }
            }
        }


    }
}
