using System.Collections.Generic;

namespace PelveVia.Event
{
    /// <summary>
    /// Event center: handlers listen by event Id and receive the events dispatched with that Id.
    /// </summary>
    public class GC_EventManager : GC_BaseManager
    {
        private Dictionary<int, List<GC_IEventHandler>> m_Handlers = new Dictionary<int, List<GC_IEventHandler>>();

        public override void GC_Init()
        {
            base.GC_Init();

            GC.Trace.Log("PelveViaFramework:Runtime <Event> Init Success!");
        }

        public void AddListener(int id, GC_IEventHandler handler)
        {
            if (!m_Handlers.ContainsKey(id))
            {
                m_Handlers[id] = new List<GC_IEventHandler>();
            }
            m_Handlers[id].Add(handler);
        }

        public void RemoveListener(int id, GC_IEventHandler handler)
        {
            if (m_Handlers.ContainsKey(id))
            {
                m_Handlers[id].Remove(handler);
            }
        }

        public void DispatchEvent(GC_GameEventArgs e)
        {
            if (m_Handlers.ContainsKey(e.Id))
            {
                // A copy, so a handler may remove itself while the event is handed out.
                foreach (GC_IEventHandler handler in m_Handlers[e.Id].ToArray())
                {
                    handler.OnEvent(e);
                }
            }
        }
    }
}
