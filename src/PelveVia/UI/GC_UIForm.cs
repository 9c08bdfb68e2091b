/*
 * Base class for a UI form that the UI manager opens, hides and closes. Awake finds a window child
 * and routes its back and close events to WindowBack and WindowClose, which hand the form to
 * GC.UI. The virtual Form methods are the lifecycle steps: FormOpen shows and refreshes,
 * FormCloseBegin and FormClose notify listeners before the object is deactivated, and FormDel
 * removes the window and destroys the object. Depth, Prefab, the tags and uiSetting are plain data
 * kept on the form.
 */
using UnityEngine;

namespace PelveVia.UI
{
    public class GC_UIForm : GC_Entity
    {

        /// <summary>
        /// Also exposed through the Type property.
        /// </summary>
        public GC_UISetting        uiSetting = new GC_UISetting();

        private int                m_Depth;

        private string             m_Prefab = "";

        private string             m_FormTag = "";

        private string             m_ParentFormTag = "";

        private GC_UIWindow        m_UIWindow;

        public delegate void UIFormEventHandler(GC_UIForm e);

        public event UIFormEventHandler closeBeginListener;

        public event UIFormEventHandler closeListener;

        public virtual int FormID
        {
            get
            {
                // Every subclass that does not override this returns the same hash.
                return typeof(GC_UIForm).GetHashCode();
            }
        }
        
        /// <summary>
        /// 获取预设体
        /// </summary>
        /// <param name="_path"></param>
        /// <returns></returns>
        public static GameObject GetPrefab(string _path)
        {
            return Global.G(_path);
        }

        /// <summary>
        /// 自动找窗口
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            string window = "";
            // If several window children exist, the later checks win: "UI Basic Panel Window" over
            // "UI Basic Form Window" over "UI Window".
            if (T.Find("UI Window") != null)
            {
                window = "UI Window";
            }
            if (T.Find("UI Basic Form Window") != null)
            {
                window = "UI Basic Form Window";
            }
            if (T.Find("UI Basic Panel Window") != null)
            {
                window = "UI Basic Panel Window";
            }
            if (window != "")
            {
                m_UIWindow = T.Find(window).GetComponent<GC_UIWindow>();
                // Only Awake subscribes these; a window assigned later through Window gets no back
                // or close handling.
                m_UIWindow.windowBackListener           +=  WindowBackListener;
                m_UIWindow.windowCloseListener          +=  WindowCloseListener;
            }
        }
        
        public GC_UIWindow Window
        {
            get
            {
                return m_UIWindow;
            }
            set
            {
                m_UIWindow = value;
            }
        }
        
        #region 事件监听
        
        private void WindowBackListener(GC_UIWindow e)
        {
            WindowBack();
        }
        
        private void WindowCloseListener(GC_UIWindow e)
        {
            WindowClose();
        }
        
        /// <summary>
        /// Subclasses can override these two to handle the window's back and close themselves.
        /// </summary>
        public virtual void WindowBack()
        {
            GC.UI.FormBack(this);
        }
        
        public virtual void WindowClose()
        {
            GC.UI.FormClose(this);
        }
        
        #endregion

        public GC_UISetting Type
        {
            get
            {
                return uiSetting;
            }
            set
            {
                uiSetting = value;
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
        
        public string Prefab
        {
            get
            {
                return m_Prefab;
            }
            set
            {
                m_Prefab = value;
            }
        }
        
        public string FormTag
        {
            get
            {
                return m_FormTag;
            }
            set
            {
                // Slashes become underscores, so "Game/Over" is stored as "Game_Over"; the value
                // must not be null.
                m_FormTag = value.Replace('/', '_');
            }
        }
        
        public string ParentFormTag
        {
            get
            {
                return m_ParentFormTag;
            }
            set
            {
                m_ParentFormTag = value;
            }
        }

        /// <summary>
        /// 窗口初始化
        /// </summary>
        public virtual void FormRefresh()
        {

        }

        /// <summary>
        /// 显示窗口(调用FormRefresh函数)
        /// </summary>
        public virtual void FormOpen()
        {
            G.SetActive(true);
            // FormRefresh is empty here; subclasses override it to fill the form each time it
            // opens.
            FormRefresh();
        }

        /// <summary>
        /// 窗口关闭前(此函数先于FormClose发生)
        /// </summary>
        public virtual void FormCloseBegin()
        {
            if (closeBeginListener != null)
            {
                closeBeginListener(this);
            }
        }

        /// <summary>
        /// 窗口关闭(关闭通知的方法，事件监听关闭窗口用)
        /// </summary>
        public virtual void FormClose()
        {
            GC_UIFormCloseArgs e    = new GC_UIFormCloseArgs();
            e.uiForm                = this;
            // The global close event and closeListener both run before the object is deactivated.
            GC.Event.DispatchEvent(e);
            if (closeListener != null)
            {
                closeListener(this);
            }

            G.SetActive(false);
        }

        /// <summary>
        /// 窗口隐藏
        /// </summary>
        public virtual void FormHide()
        {
            G.SetActive(false);
        }
        
        /// <summary>
        /// 窗口显示
        /// </summary>
        public virtual void FormShow()
        {
            G.SetActive(true);
        }

        /// <summary>
        /// 窗口冻结
        /// </summary>
        public virtual void FormFreeze()
        {
            // Same effect as FormHide in this class.
            this.G.SetActive(false);
        }
        
        /// <summary>
        /// 删除窗口
        /// </summary>
        public virtual void FormDel()
        {
            if (m_UIWindow != null)
            {
                // Unlike FormClose, no GC_UIFormCloseArgs event is sent and closeBeginListener is
                // not raised; closeListener still runs before Unity destroys the object at the end
                // of the frame.
                m_UIWindow.Del();
            }
            
            if (closeListener != null)
            {
                closeListener(this);
            }
            
            GameObject.Destroy(G);
        }
    }
}
