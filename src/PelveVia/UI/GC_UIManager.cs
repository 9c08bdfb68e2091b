using System.Collections.Generic;
using UnityEngine;

namespace PelveVia.UI
{
    /// <summary>
    /// UI manager: opens, closes and finds forms, widgets and PelveVia prefabs on the UI canvas.
    /// While an open form asks for it (uiSetting.isPauseGame), the game is paused and its time stands
    /// still; the time scale it had comes back when the last such form closes.
    /// </summary>
    public class GC_UIManager : GC_BaseManager
    {
        private Canvas m_Canvas;

        private Camera m_Cam;

        private Camera m_CoverCam;

        private GC_UISkin m_Skin;

        private List<GC_UIForm> m_Forms = new List<GC_UIForm>();

        private float m_TimeScale = 1;

        public override void GC_Init()
        {
            base.GC_Init();

            m_Canvas = T.Find("Canvas").GetComponent<Canvas>();
            m_Cam = T.Find("UI Camera").GetComponent<Camera>();
            m_CoverCam = T.Find("Cover Camera").GetComponent<Camera>();
            m_Skin = T.Find("Skin").GetComponent<GC_UISkin>();

            GC.Trace.Log("PelveViaFramework:Runtime <UI> Init Success!");
        }

        public Canvas Canvas
        {
            get { return m_Canvas; }
        }

        public Camera Cam
        {
            get { return m_Cam; }
        }

        public Camera CoverCam
        {
            get { return m_CoverCam; }
        }

        public GC_UISkin Skin
        {
            get { return m_Skin; }
        }

        /// <summary>
        /// Opens the form of that Resources prefab, made under the canvas unless it is open already.
        /// </summary>
        public GC_UIForm Open(string prefab, string parentTag = "")
        {
            GC_UIForm form = GetFormByTag(prefab);
            if (form == null)
            {
                form = AddToCanvas(GC_UIForm.GetPrefab(prefab)).GetComponent<GC_UIForm>();
                form.Prefab = prefab;
                form.FormTag = prefab;
                form.ParentFormTag = parentTag;
                m_Forms.Add(form);
            }
            form.FormOpen();
            RefreshPause();
            return form;
        }

        public void FormClose(GC_UIForm form)
        {
            form.FormCloseBegin();
            form.FormClose();
            form.FormDel();
            m_Forms.Remove(form);
            RefreshPause();
        }

        /// <summary>
        /// Closes the form, then opens its parent.
        /// </summary>
        public void FormBack(GC_UIForm form)
        {
            FormClose(form);
            if (form.ParentFormTag != "")
            {
                Open(form.ParentFormTag);
            }
        }

        public void FormCloseByTag(string tag)
        {
            GC_UIForm form = GetFormByTag(tag);
            if (form != null)
            {
                FormClose(form);
            }
        }

        public GC_UIForm GetFormByTag(string tag)
        {
            m_Forms.RemoveAll(f => f == null);
            // Compared as FormTag stores tags, with '/' as '_'.
            return m_Forms.Find(f => f.FormTag == tag.Replace('/', '_'));
        }

        public GameObject GetPelveVia(string prefab)
        {
            return AddToCanvas(Global.G(prefab));
        }

        public GameObject GetWeiget(string prefab)
        {
            return AddToCanvas(Global.G(prefab));
        }

        /// <summary>
        /// Sets a 3D object before the cover camera, where the point shows on screen, on the
        /// camera's layer; it goes with the form.
        /// </summary>
        public void AddCoverPrefab(GameObject go, Transform point, GC_UIForm form)
        {
            Vector3 local = m_Canvas.transform.InverseTransformPoint(point.position);
            Vector3 scale = m_Canvas.transform.lossyScale;
            Vector3 screen = new Vector3(local.x * scale.x + Screen.width / 2f, local.y * scale.y + Screen.height / 2f, 10);

            go.transform.SetParent(m_CoverCam.transform, false);
            go.transform.position = m_CoverCam.ScreenToWorldPoint(screen);
            int layer = 0;
            while (layer < 31 && (m_CoverCam.cullingMask & (1 << layer)) == 0)
            {
                layer++;
            }
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.layer = layer;
            }

            form.closeListener += e => Destroy(go);
        }

        /// <summary>
        /// Moves a widget under the canvas child of that name.
        /// </summary>
        public void AddWeigetIntoGroup(Transform t, string group)
        {
            t.SetParent(m_Canvas.transform.Find(group), false);
        }

        private GameObject AddToCanvas(GameObject go)
        {
            go.name = go.name.Replace("(Clone)", "");
            go.transform.SetParent(m_Canvas.transform, false);
            return go;
        }

        private void RefreshPause()
        {
            m_Forms.RemoveAll(f => f == null);
            bool pause = m_Forms.Exists(f => f.uiSetting.isPauseGame);
            if (pause && !GC_Game.isGamePause)
            {
                m_TimeScale = Time.timeScale;
                Time.timeScale = 0;
            }
            else if (!pause && GC_Game.isGamePause)
            {
                Time.timeScale = m_TimeScale;
            }
            GC_Game.isGamePause = pause;
        }
    }
}
