/*
 * Decides the human check in a 3D mini-game: each left click is ray-cast from the assigned camera,
 * and a hit on the zombie or woman whose Act returns true settles the result and raises
 * WarListener. Hitting the zombie sets IsHuman, makes the woman win and revives the craven;
 * hitting the woman makes the zombie win. Del makes OnUpdate slide the scene away and destroy it.
 */
using System;
using UnityEngine;
namespace PelveVia.UI
{
    public class VerifyWar : GC_Entity
    {
        //**************************************************
        // SETTING
        //**************************************************
        public const string FULL_PATH = "UI/PelveVia/Common/Verification/Verify War";
        //**************************************************
        // INJECTION
        //**************************************************
        public VerifyCreature zombie;
        public VerifyCreature woman;
        public VerifyCreature craven;
        //**************************************************
        // VARS
        //**************************************************
        private Camera m_Cam;
        private bool m_IsHuman;
        private bool m_IsOver;
        private bool m_IsDel = false;
        /// <summary>
        /// Local position the scene slides toward after Del; it is destroyed once z passes -9.5.
        /// </summary>
        private Vector3 m_DelPos = new Vector3(0, -5, -10);
        //**************************************************
        // EVENT
        //**************************************************
        public delegate void EventHandler(VerifyWar e);
        public event EventHandler WarListener;
        //**************************************************
        // FUNCTION - EFFECT
        //**************************************************
        //Start
        void Start() {
            GamePauseContinueToRun(9999);
        }
        //Set the Main Camera of this War
        public Camera Cam {
            set {
                m_Cam = value;
            }
        }
        //Is Human
        public bool IsHuman {
            get {
                return m_IsHuman;
            }
        }
        //Delete the Verify War
        public void Del() {
            m_IsDel = true;
        }
        //Do act
        public override void OnUpdate() {
            if (m_IsDel) {
                // Moves 2% of the remaining gap per update, so z goes from 0 to -0.2, then about
                // -0.4, and takes many updates to pass -9.5.
                T.localPosition = Vector3.Lerp(T.localPosition, m_DelPos, 0.02f);
                if (T.localPosition.z < -9.5f) {
                    Destroy(G);
                }
            }
            if (Input.GetMouseButtonDown(0)) {
                // Clicks are ignored until Cam is set; the verification form sets it to the UI
                // cover camera.
                if (m_Cam == null) {
                    return;
                }
                Ray ray = m_Cam.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out var hitinfo)) {
                    GameObject go = hitinfo.collider.gameObject;
                    if (go == zombie.G || go == woman.G) {
                        // Act returning false leaves the contest open, so later clicks can still
                        // decide it.
                        if (go.GetComponent<VerifyCreature>().Act()) {
                            m_IsOver = true;
                            if (go == zombie.G) {//Success
                                m_IsHuman = true;
                                woman.Win();
                                craven.Revive();
                            } else {//Failure
                                zombie.Win();
                            }
                            if (WarListener != null) {
                                WarListener(this);
                            }
                        }
                    }
                }
            }
        }
    }
}
