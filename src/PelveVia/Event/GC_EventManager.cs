namespace PelveVia.Event
{
    /// <summary>
    /// Event center: handlers listen by event Id and receive the events dispatched with that Id.
    /// </summary>
    public class GC_EventManager : GC_BaseManager
    {
        public void AddListener(int id, GC_IEventHandler handler)
        {
        }

        public void RemoveListener(int id, GC_IEventHandler handler)
        {
        }

        public void DispachEvent(GC_GameEventArgs e)
        {
        }
    }
}
