using UnityEngine;

namespace PelveVia.UI
{
    /// <summary>
    /// UI manager: opens, closes and finds forms, widgets and PelveVia prefabs on the UI canvas.
    /// </summary>
    public class GC_UIManager : GC_BaseManager
    {
        private Canvas m_Canvas;

        private Camera m_Cam;

        private Camera m_CoverCam;

        private GC_UISkin m_Skin;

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

        public GC_UIForm Open(string prefab, string parentTag = "")
        {
            return null;
        }

        public void FormClose(GC_UIForm form)
        {
        }

        public void FormBack(GC_UIForm form)
        {
        }

        public void FormCloseByTag(string tag)
        {
        }

        public GC_UIForm GetFormByTag(string tag)
        {
            return null;
        }

        public GameObject GetPelveVia(string prefab)
        {
            return null;
        }

        public GameObject GetWeiget(string prefab)
        {
            return null;
        }

        public void AddCoverPrefab(GameObject go, Transform point, GC_UIForm form)
        {
        }

        public void AddWeigetIntoGroup(Transform t, string group)
        {
        }
    }
}
