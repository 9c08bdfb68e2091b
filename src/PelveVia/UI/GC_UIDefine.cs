using System;
using PelveVia;
using PelveVia.Event;
using PelveVia.Trace;
using PelveVia.UI;
using UnityEngine;

namespace PelveVia.UI
{
    #region 用于界面管理的信息类型

    /// <summary>
    /// 界面层级 
    /// </summary>
	public enum GC_Form_Level
    {
        /// <summary>
        /// 基础 Mask
        /// </summary>
        Base = 0,

        /// <summary>
        /// 正常UI
        /// </summary>

        Bottom = 1,

        Popout = 2,



        Another = 3,

        /// <summary>
        /// "在线教育"界面(端游：答题界面)
        /// </summary>
        Online_Edu = 4,

        /// <summary>
        /// 远程任务(处罚)界面
        /// </summary>
        RemoteQuest = 5,

        Jpush = 6,


        /// <summary>
        /// 中间层级 (20/50 使用)
        /// </summary>
        Middle = 11,


        /// <summary>
        /// 引导  (在会话层被设计，UI层级需要推出)
        /// </summary>
        Guide = 41,

        /// <summary>
        /// 新手引导（最高层级）
        /// </summary>

        QuestGuide = 53,

        Loading = 61,


        /// <summary>
        /// UI骨架
        /// </summary>
        Skeleton = 99,





	    Child = 101







	}

    /// <summary>
    /// UI模式枚举
    /// </summary>
    public enum GC_Form_ShowMode
    {
        /// <summary>
        /// 0 常规模式
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 1 反向切换[refrothess] 模式,[点击页面，任意位置关闭页面]
        /// </summary>
        RefrothessClose = 1,

        /// <summary>
        /// 2 隐藏其他界面[HideOther] 模式, 主要用来打开模态窗口界面
        /// </summary>
        HideOther = 2,
    }

    /// <summary>
    /// 弹框透明度对象 UI模式为 (0 常规模式) (Normal) 的时候，此设置才有效果
    /// </summary>
    public enum GC_Form_Transparent
    {
        /// <summary>
        /// 0 普通模式 默认会加上一个 不透明 的Mask
        /// </summary>
        Null,

        /// <summary>
        /// 1 半透明 提供一种 背景雾化 效果
        /// </summary>
        Semi,

        /// <summary>
        /// 2 自定义
        /// </summary>
        Customize
    }

    /// <summary>
    /// 来源，目标
    /// </summary>
    public enum GC_Form_Source
    {
        None = 0,

        /// <summary>
        /// 本地
        /// </summary>
        Local = 1,

        /// <summary>
        /// 服务器
        /// </summary>
        Server = 2,
    }

    #endregion



    #region UI系统参数定义

    /// <summary>
    /// UI面板定义
    /// </summary>
    [Serializable]
    public class GC_UISetting
    {
        /// <summary>
        /// FormType.Normal 为常规窗口
        /// FormType.Fixed 为固定窗口
        /// FormType.PopUp 为弹出窗口
        /// </summary>
        public GC_FormType formType;
        /// <summary>
        /// UI模式
        /// </summary>
        public GC_Form_ShowMode showMode;
        /// <summary>
        /// 弹框半透明模式
        /// </summary>
        public GC_Form_Transparent transparent;

        /// <summary>
        /// 窗口来源 服务端 / 本地
        /// </summary>
        public GC_Form_Source source;

        /// <summary>
        /// 是否暂停游戏生命
        /// </summary>
        public bool isPauseGame;

        /// <summary>
        /// 层次定义，同一类组件只有一个生成在画布上，重复打开会被替换掉上一个
        /// 推荐使用GC_UIWidget
        /// </summary>
        public GC_Form_Level level = GC_Form_Level.Child;

        /// <summary>
        /// 自定义遮罩透明度
        /// </summary>
        [Range(0, 1)]
        public float customizeMaskAlpha = 1;
    }

    #endregion

    #region 事件
    public class GC_UIFormCloseArgs : GC_GameEventArgs {

        /// <summary>
        /// The id comes from the type's hash code, so it is the same for every instance of this
        /// type but carries no fixed meaning across builds.
        /// </summary>
        public static readonly int EventId = typeof (GC_UIFormCloseArgs).GetHashCode();

        public GC_UIForm uiForm;

        public override int Id {
            get {
                return EventId;
            }
        }

        public override void Clear()
        {
        }
    }

    #endregion


}
