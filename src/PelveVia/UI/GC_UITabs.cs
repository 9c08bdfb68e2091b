/*
 * Tab bar that owns an array of GC_UIATab. TabsInit lays each tab out from the shared config,
 * titles it from a space-separated string, routes its clicks to TabClick, then focuses the first
 * tab. Focusing a tab records its action, moves it to the end of the sibling order so it draws on
 * top, and raises TabsChangeListener. The Action setter focuses the same way but raises no event.
 */
using System;
using PelveVia.Event;
using UnityEngine;
using UnityEngine.UI;

namespace PelveVia.UI
{
    /// <summary>
    /// 分页切换标签
    /// </summary>
    public class GC_UITabs : GC_Entity
    {
        #region 注册事件

        public event EventHandler TabsChangeListener;
        public delegate void EventHandler(GC_UITabs e);

        /// <summary>
        /// 切换页事件 
        /// </summary>
        /// <param name="go"></param>
        private void TabClick(GameObject go)
        {
            //设置对象相反
            for (int i = 0; i < m_TabsTotal; i++)
            {
                if (tabs[i].gameObject == go)
                {
                    // The clicked tab is refocused only when its action differs from the current
                    // one, but every other tab is always unfocused and the event always fires.
                    // Clicking the current tab therefore just raises the change event again.
                    if (m_Action != tabs[i].action)
                    {
                        m_Action = tabs[i].action;
                        tabs[i].Focus = true;
                        tabs[i].GetComponent<RectTransform>().SetAsLastSibling();
                    }
                }
                else
                {
                    tabs[i].Focus = false;
                    tabs[i].GetComponent<RectTransform>().SetAsFirstSibling();
                }
            }
            //注册事件
            if (TabsChangeListener != null)
            {
                TabsChangeListener.Invoke(this);
            }
        }

        #endregion


        public GC_UIATab[] tabs;	// Top tab
	    public UITabsConfig config;


	    private int m_TabsTotal;

	    #region 初始化标签分页列表
	    /// <summary>
        /// 初始化标签分页列表
        /// </summary>
        /// <param name="ts"></param>
        public void TabsInit(string ts = "")
        {

            string[] tStrs = null;

	        // An empty string leaves tStrs null, so every tab gets an empty title, and tabs beyond
	        // the supplied words are also blank. For example, "Home Shop" over three tabs gives
	        // Home, Shop and an empty title.
	        if (ts != "")
	        {
		        tStrs = ts.Split(' ');
	        }



			// m_TabsTotal is set only here, so Action, ShowAllTab and HideTabByAction loop over
			// nothing until TabsInit has run.
			m_TabsTotal = tabs.Length;

            for (int i = 0; i < m_TabsTotal; i++)
            {
                string tStr = "";

                //覆盖名字
	            if (tStrs != null && tStrs.Length > i)
				{
					tStr = tStrs[i];
	            }

		        tabs[i].Init(config,i);
                tabs[i].Title = tStr;
                // onClick is assigned rather than added to, so calling TabsInit again replaces the
                // handler instead of stacking a second one.
                EventTriggerListener.Get(tabs[i].gameObject).onClick = TabClick;
            }
            //默认显示第一个
            TabClick(tabs[0].gameObject);


        }
        #endregion


        private string m_Action = "";

        /// <summary>
        /// 切换行为
        /// </summary>
        public string Action
        {
            get { return m_Action; }
            set
            {
                m_Action = value;
                for (int i = 0; i < m_TabsTotal; i++)
                {
                    // Tabs are matched by action string, and every matching tab gets focus. With
                    // no match every tab loses focus, while m_Action still takes the new value.
                    if (tabs[i].action == value)
                    {
                        tabs[i].Focus = true;
                        tabs[i].GetComponent<RectTransform>().SetAsLastSibling();
                    }
                    else
                    {
                        tabs[i].Focus = false;
                        tabs[i].GetComponent<RectTransform>().SetAsFirstSibling();
                    }
                }
            }
        }


        #region 显示隐藏某个tab(解锁)
        public void ShowAllTab()
        {
            for (int i = 0; i < m_TabsTotal; i++)
            {
                tabs[i].gameObject.SetActive(true);
            }

        }

        public void HideTabByAction(string str)
        {
            for (int i = 0; i < m_TabsTotal; i++)
            {
                // Hides only the first tab whose action matches, then stops.
                if (tabs[i].action == str)
                {
                    tabs[i].gameObject.SetActive(false);
                    return;
                }
            }

        }
        #endregion





    }



}
