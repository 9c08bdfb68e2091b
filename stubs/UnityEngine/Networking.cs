// Stand-in for UnityEngine's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest (no Unity runs here): local files are read, http(s) URLs get real requests through HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    /// <summary>Text fields to post, url-encoded.</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    /// <summary>Reads a local path or file:// URL, or makes an http(s) request; all of it in the constructor.</summary>
    public class WWW
    {
        private readonly WebTransport.Response m_Response;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            // All the work happens here and blocks the calling thread until the file is read or
            // the HTTP call ends. Unity's WWW instead returns at once and loads in the background.
            m_Response = Task.Run(() => WebTransport.SendAsync(form == null ? "GET" : "POST", url, form, CancellationToken.None)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Always true, since the constructor has already finished the request. In Unity, isDone
        /// stays false until the download ends.
        /// </summary>
        public bool isDone { get { return true; } }
        public string error { get { return m_Response.error; } }
        public string text { get { return WebTransport.Decode(m_Response.data); } }
    }
}

namespace UnityEngine.Networking
{
    /// <summary>The body that a request received.</summary>
    public class DownloadHandler
    {
        private volatile byte[] m_Data;

        public string text { get { return WebTransport.Decode(m_Data); } }

        internal void SetData(byte[] bytes) { m_Data = bytes; }
    }

    /// <summary>Completes when its request's HTTP call has ended.</summary>
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal void Finish() { Complete(); }
    }

    /// <summary>A real HTTP request (or file read) run on the thread pool; the main loop polls isDone.</summary>
    public class UnityWebRequest : IDisposable
    {
        private readonly object m_Lock = new object();
        private readonly WWWForm m_Form;
        private CancellationTokenSource m_Cancel;
        private UnityWebRequestAsyncOperation m_Operation;
        private volatile bool m_Done;
        private bool m_Aborted;
        private long m_ResponseCode;
        private string m_Error;

        public UnityWebRequest(string url, string method) : this(url, method, null) { }

        private UnityWebRequest(string url, string method, WWWForm form)
        {
            this.url = url;
            this.method = method;
            m_Form = form;
            // A download handler is always created here. Unity's two-argument constructor leaves
            // downloadHandler null, so text cannot be read from such a request there.
            downloadHandler = new DownloadHandler();
        }

        public static UnityWebRequest Post(string uri, WWWForm form) { return new UnityWebRequest(uri, "POST", form ?? new WWWForm()); }

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>Seconds; 0 waits as long as the transport does.</summary>
        public int timeout { get; set; }

        public bool isDone { get { return m_Done; } }
        public long responseCode { get { lock (m_Lock) return m_ResponseCode; } }
        public string error { get { lock (m_Lock) return m_Error; } }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            lock (m_Lock)
            {
                if (m_Operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
                m_Operation = new UnityWebRequestAsyncOperation();
                m_Cancel = new CancellationTokenSource();
                if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            }
            CancellationToken token = m_Cancel.Token;
            string m = method, u = url;
            Task task = Task.Run(async () => End(await WebTransport.SendAsync(m, u, m_Form, token).ConfigureAwait(false)));
            lock (s_InFlight) s_InFlight.Add(task);
            return m_Operation;
        }

        private static readonly List<Task> s_InFlight = new List<Task>();

        /// <summary>
        /// The host runs frames faster than real time, so each frame first waits (up to 10 s) for the
        /// requests under way: an answer reaches the game on the frame after it was asked for.
        /// </summary>
        internal static void Settle()
        {
            Task[] pending;
            lock (s_InFlight)
            {
                s_InFlight.RemoveAll(t => t.IsCompleted);
                pending = s_InFlight.ToArray();
            }
            if (pending.Length > 0) Task.WaitAll(pending, 10000);
        }

        // Runs on a worker thread: only sets state, then marks the operation done.
        private void End(WebTransport.Response r)
        {
            lock (m_Lock)
            {
                m_ResponseCode = r.code;
                m_Error = m_Aborted ? "Request aborted" : r.error;
                if (downloadHandler != null) downloadHandler.SetData(r.data);
            }
            // This runs on a pool thread, so isDone and the operation's completion can change in
            // the middle of a frame. In Unity they are updated on the main thread.
            m_Done = true;
            m_Operation.Finish();
        }

        public void Abort()
        {
            lock (m_Lock)
            {
                if (m_Cancel == null || m_Done) return;
                m_Aborted = true;
                m_Cancel.Cancel();
            }
        }

        public void Dispose()
        {
            Abort();
        }
    }
}

namespace UnityEngine
{
    /// <summary>Shared by WWW and UnityWebRequest: reads a file or does the HTTP call.</summary>
    internal static class WebTransport
    {
        internal sealed class Response
        {
            public long code;
            public byte[] data;
            public string error;
        }

        private static readonly HttpClient s_Client = new HttpClient();

        internal static async Task<Response> SendAsync(string method, string url, WWWForm form, CancellationToken cancel)
        {
            Response r = new Response();
            if (string.IsNullOrEmpty(url))
            {
                r.error = "No URL given";
                return r;
            }
            if (!url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                return ReadFile(url);
            try
            {
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (form != null)
                    {
                        request.Content = new ByteArrayContent(form.data);
                        foreach (KeyValuePair<string, string> h in form.headers)
                        {
                            if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, cancel).ConfigureAwait(false))
                    {
                        r.code = (long)response.StatusCode;
                        r.data = await response.Content.ReadAsByteArrayAsync(cancel).ConfigureAwait(false);
                        if (r.code < 200 || r.code >= 300) r.error = "HTTP/1.1 " + r.code + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                r.error = "Request timeout";
            }
            catch (Exception e)
            {
                r.error = "Cannot connect to destination host: " + e.Message;
            }
            return r;
        }

        private static Response ReadFile(string url)
        {
            Response r = new Response();
            try
            {
                string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
                r.data = File.ReadAllBytes(path);
                r.code = 200;
            }
            catch (Exception e)
            {
                r.error = "Cannot read " + url + ": " + e.Message;
            }
            return r;
        }

        /// <summary>UTF-8 text, without a byte order mark.</summary>
        internal static string Decode(byte[] data)
        {
            if (data == null) return "";
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }
}
