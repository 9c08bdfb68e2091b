/*
 * Runs a human check in a singleton form: opening it places a VerifyWar scene in the UI cover
 * camera, animates the title bubble and shows a second bubble after 3 seconds. When the scene
 * reports a result the title text is set to match, 2.5 seconds later the bubble hides and the
 * scene starts leaving, and at 4 seconds VerificationSuccessListener is raised and the form
 * closes. Both results of the scene lead to that same path.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace PelveVia.UI
{
    public class GC_UIVerification : GC_UIForm
    {
        //**************************************************
        // SETTING
        //**************************************************
        public const string TAG = "UI/Common/Verification/UI Verification";
        //**************************************************
        // INJECTION
        //**************************************************
        public VerifyWar verifyWarPrefab;
        //**************************************************
        // VARS
        //**************************************************
        private static GC_UIVerification m_Instance;
        private VerifyWar m_War;
        private GC_UITIpsBubble m_TitleBubble;
        private GC_UITIpsBubble m_CravenBubble;
        //**************************************************
        // EVENT
        //**************************************************
        public delegate void EventHandler(GC_UIVerification e);
        public event EventHandler VerificationSuccessListener;//Success Listener
        public event EventHandler VerificationFailureListener;//Failure Listener
        //**************************************************
        // FUNCTION - STATIC
        //**************************************************
        //Open the UI
        public static GC_UIVerification OpenUI() {
            if (m_Instance == null) {
                m_Instance = GC.UI.Open(TAG, "").GetComponent<GC_UIVerification>();
            }
            // An existing instance is moved to last sibling so it draws above other forms.
            m_Instance.T.SetAsLastSibling();
            return m_Instance;
        }
        //Close the UI
        public static void CloseUI() {
            GC.UI.FormClose(m_Instance);
        }
        //Instance
        public static GC_UIVerification Instance {
            get {
                if (m_Instance == null) {
                    OpenUI();
                }
                return m_Instance;
            }
            private set {
                m_Instance = value;
            }
        }
        //Awake
        public override void Awake() {
            base.Awake();
            m_TitleBubble = T.Find("Content/Title").GetComponent<GC_UITIpsBubble>();
            m_CravenBubble = T.Find("Content/UI TipsBubble").GetComponent<GC_UITIpsBubble>();
        }
        //Start
        private void Start() {
            // Texts are read from the localisation dictionary by tag in Start, after Awake has
            // found the bubbles.
            m_TitleBubble.Title = GC.Localization.Dict.GetDictByTag("player.verify.areYouHuman");
            m_TitleBubble.Info = GC.Localization.Dict.GetDictByTag("player.verify.areYouHumanInfo");
            m_CravenBubble.Title = GC.Localization.Dict.GetDictByTag("player.verify.deathMimicry");
        }
        //Open
        public override void FormOpen() {
            // A scene is created only when none exists, and its result handler is attached once at
            // creation.
            if (m_War == null) {
                m_War = Instantiate(verifyWarPrefab);
                m_War.Cam = GC.UI.CoverCam;
                m_War.WarListener += WarListener;
                GC.UI.AddCoverPrefab(m_War.G, T.Find("Content/3D Point"), this);
            }
            //Effect
            GC_UIEffect effect = GC_UIEffect.Get(m_TitleBubble.G);
            // The title bubble gets a damping effect that never stops on its own.
            new GC_UIEffectDamping(effect) { IsNeverStop = true }.Damping(new Vector2(0, 20), 1, 0.01f, 1);
            effect.Run();
            // Shows the second bubble after 3 seconds unless Success cancels it first.
            Invoke("OpenDo", 3f);
            base.FormOpen();
        }
        //Periodic Execution
        private void OpenDo() {
            m_CravenBubble.G.SetActive(true);
        }
        //Work When Success Verification
        private void WarListener(VerifyWar e) {
            // The handler unsubscribes itself, so only the first result is handled.
            e.WarListener -= WarListener;
            m_CravenBubble.G.SetActive(false);
            // IsHuman is true when the zombie was hit; only that branch plays the bubble's success
            // effect.
            if (e.IsHuman) {//Human
                m_TitleBubble.Title = GC.Localization.Dict.GetDictByTag("player.verify.verifySuccess");
                m_TitleBubble.Info = GC.Localization.Dict.GetDictByTag("player.verify.verifySuccessInfo");
                m_TitleBubble.Success();
            } else {
                m_TitleBubble.Title = GC.Localization.Dict.GetDictByTag("player.verify.verifySuccessKillHuman");
                m_TitleBubble.Info = GC.Localization.Dict.GetDictByTag("player.verify.verifySuccessKillHumanInfo");
            }
            Success();
        }
        //Success
        private void Success() {
            // Cancelling OpenDo keeps the second bubble hidden if the result comes within 3
            // seconds; the hide and finish steps run 2.5 and 4 seconds from now.
            CancelInvoke("OpenDo");
            Invoke("SuccessHide", 2.5f);
            Invoke("SuccessFinish", 4);
        }
        //Success: hide the scene
        private void SuccessHide() {
            m_TitleBubble.Hide();
            // Del starts the scene's slide-out, and the scene destroys itself once it has moved
            // far enough.
            m_War.Del();
        }
        //Success: report and close
        private void SuccessFinish() {
            if (VerificationSuccessListener != null) {
                VerificationSuccessListener(this);
            }
            GC.UI.FormClose(this);
        }
    }
}
