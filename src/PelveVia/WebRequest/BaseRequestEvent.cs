namespace PelveVia.WebRequest
{
    /// <summary>
    /// Callbacks of a web request that every request event shares: errors and download progress.
    /// </summary>
    public class BaseRequestEvent
    {
        public delegate void ErrorHandler(string e);
        public delegate void ErrorCodeHandler();
        public delegate void ProgressHandler(float p);

        public ErrorHandler error;
        public ErrorCodeHandler error404;
        public ErrorCodeHandler error500;
        public ProgressHandler downloadProgress;
    }
}
