/*
 * Abstract base for event arguments: each subclass supplies an integer Id and its own Clear
 * implementation.
 */
using System.Resources;
using UnityEngine;

namespace PelveVia.Event {
    /// <summary>
    /// 事件委托
    /// </summary>
    public abstract class GC_EventArgs
    {
        public abstract int Id
        {
            get;
        }

        /// <summary>
        /// 清理
        /// </summary>
        public abstract void Clear();
    }



}
