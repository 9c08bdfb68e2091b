using System;

namespace PelveVia.WebRequest
{
    /// <summary>
    /// Request event whose callback receives the downloaded text.
    /// </summary>
    public class RequestTextEvent : BaseRequestEvent
    {
        public Action<string> action;
    }
}
