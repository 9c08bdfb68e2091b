using UnityEngine;

namespace PelveVia.WebRequest
{
    /// <summary>
    /// Web request manager: hands out request helpers and posts forms with them.
    /// </summary>
    public class GC_WebRequestManager : GC_BaseManager
    {
        public GC_TextWebRequestHelper GetPostHelper()
        {
            return null;
        }

        public void Post(string url, GC_TextWebRequestHelper helper, WWWForm form)
        {
        }
    }
}
