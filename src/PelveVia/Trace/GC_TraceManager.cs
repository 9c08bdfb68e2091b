/*
 * Funnels all logging through one private Trace method. It always prints to the Unity console and,
 * while isTracing is set, also appends the text to an on-screen tracer child. The public helpers
 * either pass text through or wrap it in rich-text color tags for success, info, warning and
 * error. ShowFPS and OpenTracer find and activate the child objects named "FPS" and "Tracer".
 */
using PelveVia;

using UnityEngine;

namespace PelveVia.Trace
{
    public class GC_TraceManager : GC_BaseManager
    {

        private static GC_TraceManager m_TM;

        public bool isTracing = true;

        private GC_FPS m_FPS;
        private GC_Tracer m_Tracer;

        public void ShowFPS()
        {
            // Needs a child named "FPS" carrying GC_FPS, otherwise this throws.
            m_FPS = T.Find("FPS").GetComponent<GC_FPS>();
            m_FPS.gameObject.SetActive(true);
        }

        public void OpenTracer()
        {
            m_Tracer = T.Find("Tracer").GetComponent<GC_Tracer>();
            m_Tracer.gameObject.SetActive(true);
        }

        #region 汇总trace

        /// <summary>
        /// The console output comes first, so a message is printed even if the tracer lookup below
        /// fails.
        /// </summary>
        private void Trace(string t)
        {
            //一律打印出来
            print(t);

            //如果tracer开了，再补写到tracer
            if (isTracing)
            {
                // Looks up and activates the tracer again on every message, so logging turns the
                // on-screen tracer on.
                OpenTracer();
                m_Tracer.Trace(t);
            }
        }

        public void Hr()
        {
            Trace("----------");
        }

        public void Print(object o)
        {
            Trace(o.ToString());
        }

        public void Log(object o)
        {
            Trace(o.ToString());
        }

        /// <summary>
        /// Rich-text color tags show up as colored text in the tracer and the Unity console.
        /// </summary>
        public void Success(object o)
        {
            Trace("<color=#006600>" + o + "</color>");
        }

        public void Info(object o)
        {
            Trace("<color=#3399cc>" + o + "</color>");
        }

        public void Warning(object o)
        {
            Trace("<color=#cc9966>" + o + "</color>");
        }

        public void Error(object o)
        {
            Trace("<color=#cc0000>" + o + "</color>");
        }

        #endregion

    }
}
