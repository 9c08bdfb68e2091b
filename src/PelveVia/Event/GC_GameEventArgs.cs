using PelveVia.Event;

namespace PelveVia.Event
{
    /// <summary>
    /// 游戏事件
    /// </summary>
    public class GC_GameEventArgs : GC_EventArgs
    {
        /// <summary>
        /// 行为
        /// </summary>
        public string action =  "event";

        /// <summary>
        /// 事件数据
        /// </summary>
        public object data;

        public override int Id
        {
            // 0 is the default id; subclasses such as GC_UIFormCloseArgs give their own.
            get { return 0; }
        }

        public override void Clear()
        {

        }
    }
}
