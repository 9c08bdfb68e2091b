using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace PelveVia.WebRequest
{
    /// <summary>
    /// Web request manager: hands out request helpers and posts forms with them.
    /// </summary>
    public class GC_WebRequestManager : GC_BaseManager
    {
        public override void GC_Init()
        {
            base.GC_Init();

            GC.Trace.Log("PelveViaFramework:Runtime <WebRequest> Init Success!");
        }

        /// <summary>
        /// A new text helper under this manager, ready for Post.
        /// </summary>
        public GC_TextWebRequestHelper GetPostHelper()
        {
            GC_TextWebRequestHelper helper = new GameObject("Post Helper").AddComponent<GC_TextWebRequestHelper>();
            helper.T.SetParent(T, false);
            helper.Init();
            return helper;
        }

        public void Post(string url, GC_TextWebRequestHelper helper, WWWForm form)
        {
            StartCoroutine(PostRequest(url, helper, form));
        }

        /// <summary>
        /// Answers through the helper's Action: the text on success, error404 or error500 for those
        /// codes, error(message) for anything else.
        /// </summary>
        private IEnumerator PostRequest(string url, GC_TextWebRequestHelper helper, WWWForm form)
        {
            UnityWebRequest request = UnityWebRequest.Post(url, form);
            if (helper.timeout > 0)
            {
                request.timeout = helper.timeout;
            }
            yield return request.SendWebRequest();

            RequestTextEvent e = helper.Action as RequestTextEvent;
            if (request.responseCode == 404)
            {
                e.error404();
            }
            else if (request.responseCode == 500)
            {
                e.error500();
            }
            else if (request.error != null)
            {
                e.error(request.error);
            }
            else
            {
                e.action(request.downloadHandler.text);
            }
            request.Dispose();
        }
    }
}
