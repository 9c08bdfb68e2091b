namespace PelveVia.UI
{
    /// <summary>
    /// The pause form: resume or exit the round.
    /// </summary>
    public class GC_UISimplePause : GC_UIForm
    {
        public delegate void SimplePauseEventHandler(GC_UISimplePause e);
        public event SimplePauseEventHandler ActionListener;

        private SimplePauseAction m_Action;

        public SimplePauseAction Action
        {
            get { return m_Action; }
        }

        public static GC_UISimplePause OpenUI()
        {
            return null;
        }
    }
}
