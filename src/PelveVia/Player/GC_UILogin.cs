/*
 * Login panel inside the login-or-register form. Pressing Submit checks the inputs, asks for a
 * verification code the first time, and posts the account and hashed password to the
 * "player.login" API. A reply without error saves the account data and closes the parent form. The
 * toggle button switches the parent to the registration panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;
using PelveVia.WebRequest;

namespace PelveVia.Player {
    public class GC_UILogin : GC_UIWeiget {
        public const string TAG = "UI/Player/UI Login";

        public InputField accountText;
        public InputField passwordText;
        public GC_UIButton submitBtn;
        public GC_UIButton toggleBtn;

        /// <summary>
        /// Set after the first passed verification and never cleared, so later submits from this
        /// widget go straight to Submit.
        /// </summary>
        bool m_IsVerifySuccess = false;

        //初始化
        private void Start() {
            submitBtn.ClickListener += SubmitBtn_ClickListener;
            toggleBtn.ClickListener += ToggleBtn_ClickListener;
        }

        //按切换
        private void ToggleBtn_ClickListener(GC_UIButton e) {
            ParentForm().Toggle("Login");
        }

        //提交登录
        private void SubmitBtn_ClickListener(GC_UIButton e) {
            bool isLegal = GC_PlayerAccount.IsLoginLegal(new GC_PlayerAccount {
                account = accountText.text,
                password = passwordText.text
            });
            if(!isLegal) {
                return;
            }
            if (!m_IsVerifySuccess) {
                Verify();
            }else {
                Submit();
            }
        }

        /*
         * 验证
         */
        private void Verify() {
            GC_UIVerification.OpenUI();
            // The listener is attached to GC_UIVerification.Instance after OpenUI, and
            // VerificationSuccessListener removes it so a later verification does not resubmit
            // through this widget.
            GC_UIVerification.Instance.VerificationSuccessListener += VerificationSuccessListener;
        }

        /*
         * 验证码成功
         */
        private void VerificationSuccessListener(GC_UIVerification e) {
            m_IsVerifySuccess = true;
            GC_UIVerification.Instance.VerificationSuccessListener -= VerificationSuccessListener;
            GC_UIVerification.CloseUI();
            Submit();
        }

        /*
         * 提交
         */
        private void Submit() {
            UI.GC_UILoading.Loading();
            PelveViaAPIData api = PelveViaServiceAPI.Instance.GetAPI("player.login");
            WWWForm forms = new WWWForm();
            forms.AddField("account", accountText.text);
            // The password is sent only as its MD5 hash.
            forms.AddField("pwd", GC_Utility.Md5.GetMd5(passwordText.text));
            var web = GC.WebRequest.GetPostHelper();
            web.RequestFinishListener += Submit_RequestFinishListener;
            GC.WebRequest.Post(api.finalURL, web, forms);
        }

        //服务器返回登录
        private void Submit_RequestFinishListener(WebRequestHelper e) {
            // The loading overlay shown by Submit is closed first, whatever the outcome.
            UI.GC_UILoading.LoadingFinish();
            var web = (GC_TextWebRequestHelper)e;
            e.RequestFinishListener -= Submit_RequestFinishListener;
            if (!e.IsError) {
                PelveViaServiceAPI_BaseJSON json = new PelveViaServiceAPI_BaseJSON(web.text, true);
                if (!json.IsError) {
                    //显示操作成功
                    UI.GC_UITips.Tips(Localization.Dict.GetDictByTag("player.login.loginSuccessfully"), 2.0f, TipsStyle.Success);
                    //保存玩家数据
                    GC.Player.Data.AccountData.ChangeByJson(json.data);
                    //关闭界面
                    Close();
                    return;
                }
            } else {
                //显示操作失败
                UI.GC_UITips.Tips(Localization.Dict.GetDictByTag("player.login.loginFailed"), 2.0f, TipsStyle.Error);
            }
        }

        //父窗口
        private GC_UILoginOrReg ParentForm() {
            // The tag string equals GC_UILoginOrReg.TAG, and the as-cast yields null if the form
            // found is of another type.
            return GC.UI.GetFormByTag("UI/Player/UI Login Or Reg") as GC_UILoginOrReg;
        }

        /// <summary>
        /// Detaches the button handlers. Both this Close and the parent's Close call it, and
        /// removing a handler that is no longer attached has no effect.
        /// </summary>
        public void Del() {
            submitBtn.ClickListener -= SubmitBtn_ClickListener;
            toggleBtn.ClickListener -= ToggleBtn_ClickListener;
        }
        private void Close() {
            Del();
            ParentForm().Close();
        }
    }
}
