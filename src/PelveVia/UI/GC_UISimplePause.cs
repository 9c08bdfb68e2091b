/*
 * OpenUI opens the pause form. Either button records which action was chosen, raises
 * ActionListener so the listener can read Action, and then closes the form.
 */
namespace PelveVia.UI
{
    /// <summary>
    /// The pause form: resume or exit the round.
    /// </summary>
    public class GC_UISimplePause : GC_UIForm
    {
        public const string TAG = "UI/Game/UI Simple Pause";

        public delegate void SimplePauseEventHandler(GC_UISimplePause e);
        public event SimplePauseEventHandler ActionListener;

        public GC_UIButton resumeBtn;

        public GC_UIButton exitBtn;

        private SimplePauseAction m_Action;

        public SimplePauseAction Action
        {
            get { return m_Action; }
        }

        public static GC_UISimplePause OpenUI()
        {
            return GC.UI.Open(TAG).GetComponent<GC_UISimplePause>();
        }

        public override void Awake()
        {
            base.Awake();
            resumeBtn.ClickListener += Btn_ClickListener;
            exitBtn.ClickListener += Btn_ClickListener;
        }

        private void Btn_ClickListener(GC_UIButton e)
        {
            // Any button other than exitBtn counts as Resume.
            m_Action = e == exitBtn ? SimplePauseAction.Exit : SimplePauseAction.Resume;
            if (ActionListener != null)
            {
                ActionListener(this);
            }
            // The form closes only after the listener has run, so listeners must read Action
            // inside the event.
            GC.UI.FormClose(this);
        }
    }
}
