/*
 * Orbits the camera around a target object, driven by mouse on the editor and by touch elsewhere.
 * GC_CameraParameters holds a target transform plus angles, distance, limits, speeds and damping.
 * Copies between parameter sets move only the target's position, so each set keeps its own target
 * object. GC_Camera works on its live parameters and keeps two snapshots, one initial and one
 * marked, for the reset methods. Every unpaused update reads input and clamps the angles and
 * distance. It then places the camera at target + rotation × (0, 0, −distance), either directly or
 * eased by damping.
 */
using UnityEngine;

namespace PelveVia.Director
{


    #region 摄像机参数
    /// <summary>
    /// Orbit settings: x is yaw and y is pitch in degrees, and distance is the range from the
    /// target. x is clamped only when xMinLimit is not 0.
    /// </summary>
    [System.Serializable]
    public class GC_CameraParameters
    {

        //当前目标
        public Transform target;



        //对焦目标
        public static GC_CameraParameters Get(string n, Transform p)
        {


            // Gives a new parameter set its own empty target object under p. All other values keep
            // their defaults.
            Transform t = new GameObject(n).transform;
            t.SetParent(p, false);

            GC_CameraParameters cps = new GC_CameraParameters();
            cps.target = t;

            return cps;


        }

        public static void Target(string n, Transform p, GC_CameraParameters cps)
        {


            // Replaces cps.target with a new object at the old target's position. Later moves then
            // change this object rather than the transform first assigned.
            Transform t = new GameObject(n).transform;
            t.SetParent(p, false);


            if (cps.target != null)
                t.position = cps.target.position;


            cps.target = t;


        }



        //目标参数
        public bool isLockControl;                      //锁定控制
        public bool isCameraUndoMove;                   //摄像机移动撤销
        public bool isLockZoom;                         //锁定缩放
        public bool isOpenDamping;                      //开启阻尼



        public float damping = 0.2f;                    //阻尼值
        public float xSpeed = 3.0f;                     //X轴速度
        public float ySpeed = 3.0f;                     //Y轴速度
        public float distanceSpeed = 5.0f;



        public float x;
        public float y;

        public float initX;
        public float initY;


        public float distance = 10.0f;
        public float minDistance = 1.0f;
        public float maxDistance = 100.0f;

        public float xMinLimit = 0.0f;
        public float xMaxLimit = 0.0f;

        public float yMinLimit = -50.0f;
        public float yMaxLimit = 50.0f;



        /// <summary>
        /// initX and initY take x and y as they are at construction, which are the field defaults
        /// unless set before.
        /// </summary>
        public GC_CameraParameters()
        {

            initX = x;
            initY = y;

        }

        /// <summary>
        /// Copies every value except the target reference, moving this set's own target to the
        /// source target's position. This set's target must already be set.
        /// </summary>
        public void CloneByOtherPS(GC_CameraParameters cps)
        {

            //赋值目标

            if (cps.target != null)
                target.position = cps.target.position;



            //赋值目标的参数

            isLockControl = cps.isLockControl;
            isCameraUndoMove = cps.isCameraUndoMove;

            isLockZoom = cps.isLockZoom;

            isOpenDamping = cps.isOpenDamping;



            //赋值目标的参数

            damping = cps.damping;

            xSpeed = cps.xSpeed;
            ySpeed = cps.ySpeed;

            distanceSpeed = cps.distanceSpeed;



            x = cps.x;
            y = cps.y;

            initX = cps.initX;
            initY = cps.initY;



            distance = cps.distance;

            minDistance = cps.minDistance;
            maxDistance = cps.maxDistance;

            xMinLimit = cps.xMinLimit;
            xMaxLimit = cps.xMaxLimit;

            yMinLimit = cps.yMinLimit;
            yMaxLimit = cps.yMaxLimit;

        }

    }
    #endregion



    public class GC_Camera : GC_Entity
    {



        #region 摄像头基础参数

        public GC_CameraParameters parameters;

        /// <summary>
        /// Snapshot taken in Awake, which ResetToInit restores.
        /// </summary>
        GC_CameraParameters m_InitParameters;
        /// <summary>
        /// Snapshot replaced by MarkCPS, which ResetToMark restores.
        /// </summary>
        GC_CameraParameters m_MarkParameters;
        #endregion



        /// <summary>
        /// While true, OnUpdate does nothing; Active(true) clears it.
        /// </summary>
        public bool isPause = true;
        public bool isTouchControl = true;



        //设置目标
        public void SetTarget(Transform t)
        {

            parameters.target = t;

        }

        public void SetTargetPos(Vector3 v)
        {

            parameters.target.position = v;

        }

        //开启
        public void Active(bool b)
        {

            isPause = !b;
            gameObject.SetActive(b);

        }



        //变换摄像机
        public void ChangeCPS(GC_CameraParameters cps)
        {

            parameters.CloneByOtherPS(cps);

        }

        //标示摄像机
        public void MarkCPS()
        {

            // Saves the current settings so that ResetToMark can return to them later.
            m_MarkParameters.CloneByOtherPS(parameters);

        }

        //重置为标示目标
        public void ResetToMark()
        {

            parameters.CloneByOtherPS(m_MarkParameters);

        }

        //重置为初试目标
        public void ResetToInit()
        {

            parameters.CloneByOtherPS(m_InitParameters);

        }





        #region 初始化

        public override void Awake()
        {

            base.Awake();


            // In the editor the mouse drives the camera, at triple turn speed and double damping;
            // every other platform uses touch.
            if (GC_Utility.ClientSystem.Platform() != GC_Utility.ClientSystem.Editor)
            {

                isTouchControl = true;

            }
            else
            {

                parameters.xSpeed *= 3;
                parameters.ySpeed *= 3;
                parameters.damping *= 2;

                isTouchControl = false;

            }






            m_Point = T.Find("Point");


            // Swaps the serialized target for a "Cam Target Default" object at the same position.
            // Later SetTargetPos calls then move that object.
            GC_CameraParameters.Target("Cam Target Default", T.parent, parameters);

            // The snapshots are taken after the editor speed and damping scaling, so the resets
            // keep the scaled values.
            m_InitParameters = GC_CameraParameters.Get("Init Target", T.parent);
            m_InitParameters.CloneByOtherPS(parameters);

            m_MarkParameters = GC_CameraParameters.Get("Mark Target", T.parent);
            m_MarkParameters.CloneByOtherPS(parameters);



            m_Cam = GetComponent<Camera>();


        }

        void Start()
        {

            Update();

        }

        #endregion





        #region Cam

        Camera m_Cam;                   //引用 CAM

        public Camera Cam
        {

            get { return m_Cam; }
            set { m_Cam = value; }

        }

        #endregion





        #region Get Point
        Transform m_Point;

        public Transform Point
        {

            get { return m_Point; }

        }
        #endregion






        #region Tic:摄像机常规控制方法

        Vector3 m_Position;

        Quaternion m_Rotation;

        public override void OnUpdate()
        {

            //非注视状态返回
            if (isPause)
                return;



            //摄像机位移
            if (parameters.target != null)
            {

                // Nothing moves without a target. Input is read from the mouse or from touches, as
                // isTouchControl selects.
                if (!isTouchControl)
                    MouseControl();
                else
                    TouchControl();

            }

        }



        // 鼠标控制摄像机

        void MouseControl()
        {
            
            if (!parameters.isLockControl)
            {

                if (Input.GetMouseButton(0))
                {

                    parameters.x += Input.GetAxis("Mouse X") * parameters.xSpeed;
                    // With the default limits of 0 and 0 yaw is unbounded, while pitch is always
                    // clamped, to −50..50 by default.
                    if (parameters.xMinLimit != 0)
                        parameters.x = ClampAngle(parameters.x, parameters.xMinLimit, parameters.xMaxLimit);

                    parameters.y -= Input.GetAxis("Mouse Y") * parameters.ySpeed;
                    parameters.y = ClampAngle(parameters.y, parameters.yMinLimit, parameters.yMaxLimit);

                }

                //复位摄像机位置
                if (parameters.isCameraUndoMove && Input.GetMouseButtonUp(0))
                {

                    // With isCameraUndoMove set, releasing the button snaps the angles back to
                    // initX and initY.
                    parameters.x = parameters.initX;
                    parameters.y = parameters.initY;

                }



                if (!parameters.isLockZoom)
                {

                    parameters.distance -= Input.GetAxis("Mouse ScrollWheel") * parameters.distanceSpeed;

                }

            }






            // Distance is clamped even when control is locked, so limits changed through ChangeCPS
            // still apply.
            parameters.distance = Mathf.Clamp(parameters.distance, parameters.minDistance, parameters.maxDistance);


            m_Rotation = Quaternion.Euler(parameters.y, parameters.x, 0);
            // For example, with x = 0, y = 0 and distance 10, the camera sits 10 units from the
            // target along −z, facing it.
            m_Position = m_Rotation * new Vector3(0.0f, 0.0f, -parameters.distance) + parameters.target.position;


            if (parameters.isOpenDamping)      //正常模式有阻尼效果或没有
            {

                // Damping is the fraction of the remaining gap covered per frame. At 0.2 the
                // camera closes 20% of the gap each frame, so the speed follows the frame rate.
                T.rotation = Quaternion.Lerp(T.rotation, m_Rotation, parameters.damping);
                T.position = Vector3.Lerp(T.position, m_Position, parameters.damping);

            }
            else
            {

                T.rotation = m_Rotation;
                T.position = m_Position;

            }

        }

        float m_FingerDistance;
        float m_LastFingerDistance;

        // 手势控制摄像机
        void TouchControl()
        {

            if (!parameters.isLockControl)
            {

                //单点滑动
                if (Input.touchCount == 1)
                {

                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {

                        // A one-finger drag turns by its pixel delta × speed × 0.2.
                        parameters.x += Input.GetTouch(0).deltaPosition.x * parameters.xSpeed * 0.2f;
                        if (parameters.xMinLimit != 0)
                            parameters.x = ClampAngle(parameters.x, parameters.xMinLimit, parameters.xMaxLimit);

                        parameters.y -= Input.GetTouch(0).deltaPosition.y * parameters.ySpeed * 0.2f;
                        parameters.y = ClampAngle(parameters.y, parameters.yMinLimit, parameters.yMaxLimit);

                    }

                }



                //复位摄像机位置
                if (parameters.isCameraUndoMove && Input.GetMouseButtonUp(0))
                {

                    // The reset is triggered by the mouse-button release, as in MouseControl.
                    parameters.x = parameters.initX;
                    parameters.y = parameters.initY;

                }

            }



            if (!parameters.isLockZoom && Input.touchCount == 2)
            {

                // With control locked, a two-finger touch returns here, so the camera is not
                // repositioned that frame.
                if (parameters.isLockControl)
                    return;



                // The pinch starts from the camera's actual distance to the target, which can
                // differ from the stored distance while damping lags.
                parameters.distance = Vector3.Distance(parameters.target.position, T.position);
                parameters.distance = Mathf.Clamp(parameters.distance, parameters.minDistance, parameters.maxDistance);


                // A new pinch starts from its own spread.
                if ((Input.GetTouch(0).phase == TouchPhase.Began) || (Input.GetTouch(1).phase == TouchPhase.Began))
                {
                    m_LastFingerDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
                }

                //双点缩放
                if ((Input.GetTouch(0).phase == TouchPhase.Moved) || (Input.GetTouch(1).phase == TouchPhase.Moved))
                {

                    m_FingerDistance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

                    // Only the direction of the spread change matters; the step grows with the
                    // current spread. For example, a 500 px spread, distanceSpeed 5 and a 0.016 s
                    // frame change the distance by 1.6 units.
                    if (m_FingerDistance > m_LastFingerDistance)
                    {
                        parameters.distance -= Time.deltaTime * parameters.distanceSpeed * m_FingerDistance * 0.04f;
                    }
                    else if (m_FingerDistance < m_LastFingerDistance)
                    {
                        parameters.distance += Time.deltaTime * parameters.distanceSpeed * m_FingerDistance * 0.04f;
                    }

                    // Holds the spread from the last moved frame.
                    m_LastFingerDistance = m_FingerDistance;

                }

            }




            parameters.distance = Mathf.Clamp(parameters.distance, parameters.minDistance, parameters.maxDistance);


            m_Rotation = Quaternion.Euler(parameters.y, parameters.x, 0);
            m_Position = m_Rotation * new Vector3(0.0f, 0.0f, -parameters.distance) + parameters.target.position;


            if (parameters.isOpenDamping)      //正常模式有阻尼效果或没有
            {

                T.rotation = Quaternion.Lerp(T.rotation, m_Rotation, parameters.damping);
                T.position = Vector3.Lerp(T.position, m_Position, parameters.damping);

            }
            else
            {

                T.rotation = m_Rotation;
                T.position = m_Position;

            }

        }

        // 限制Camera运动区域
        float ClampAngle(float angle, float min, float max)
        {

            // An angle past ±360 is wrapped by one turn before clamping. For example, 370 becomes
            // 10, which stays 10 inside −50..50.
            if (angle < -360)
                angle += 360;

            if (angle > 360)
                angle -= 360;

            return Mathf.Clamp(angle, min, max);

        }

        #endregion



    }

}
