/*
 * Registration panel inside the login-or-register form. A submit first checks the entries with
 * GC_PlayerAccount.IsRegLegal and then requires one pass through GC_UIVerification. Once that pass
 * is recorded, later submits go straight to the player.reg request. A successful reply writes the
 * account data locally, removes the button subscriptions and closes the parent form.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;
using PelveVia.WebRequest;
using PelveVia.Event;

namespace PelveVia.Player {
    public class GC_UIReg : GC_UIWeiget {
        /// <summary> 存储GCool UUI UI路径 </summary>
        public const string TAG = "UI/Player/UI Reg";

        public InputField accountText;
        public InputField passwordText;
        public InputField emailText;
        public InputField nicknameText;
        public GC_UIButton nicknameRndBtn;
        public GC_UIButton submitBtn;
        public GC_UIButton toggleBtn;

        // 账户是否已经密保通过
        bool m_IsVerifySuccess;

        /// <summary>
        /// Del removes these subscriptions, and Close calls Del after a successful registration.
        /// </summary>
        void Start () {
            nicknameRndBtn.ClickListener += NicknameRndBtn_ClickListener;
            submitBtn.ClickListener += SubmitBtn_ClickListener;
            toggleBtn.ClickListener += ToggleBtn_ClickListener;
        }

        private void NicknameRndBtn_ClickListener (GC_UIButton e) {
            nicknameText.text = NicknameCreater.GetRndName();
        }

        private void ToggleBtn_ClickListener (GC_UIButton e) {
            // Looks up the parent form by tag and asks it to switch views; the as cast gives null
            // if the form found is not a GC_UILoginOrReg.
            var p = GC.UI.GetFormByTag("UI/Player/UI Login Or Reg") as GC_UILoginOrReg;
            p.Toggle("Reg");
        }

        private void SubmitBtn_ClickListener (GC_UIButton e) {
            // 如果没填写完，不允许提交
            GC_PlayerAccount account = new GC_PlayerAccount() {
                account = accountText.text,
                password = passwordText.text,
                nickName = nicknameText.text,
                email = emailText.text
            };

            // The account object only feeds the legality check, and Submit reads the input fields
            // again.
            if (!GC_PlayerAccount.IsRegLegal(account)) return;

            // 检测是否已经密保验证通过
            if (!m_IsVerifySuccess) {
                Verify();
            } else {
                Submit();
            }
        }

        /// <summary>
        /// 打开密保验证界面
        /// </summary>
        void Verify () {
            GC_UIVerification.OpenUI();
            // Subscribes on the shared instance after opening it; the handler unsubscribes and
            // closes it, so each verification reports once.
            GC_UIVerification.Instance.VerificationSuccessListener += VerificationSuccessListener;
        }

        private void VerificationSuccessListener (GC_UIVerification e) {
            // Set before submitting, so any later submit from this panel skips verification.
            m_IsVerifySuccess = true;

            GC_UIVerification.Instance.VerificationSuccessListener -= VerificationSuccessListener;
            GC_UIVerification.CloseUI();

            Submit();
        }

        void Submit () {
            // Loading is shown before the request and cleared first in
            // Submit_RequestFinishListener.
            GC_UILoading.Loading();
            
            var api = PelveViaServiceAPI.Instance.GetAPI("player.reg");
            var f = new PelveViaServiceAPI_BaseForm();
            f.AddField( "account", accountText.text);

            // 选填字段
            if (emailText.text != "") f.AddField( "email", emailText.text);
            

            // 选填字段，如果这里人家没来得及改昵称的话，就替换成account
            if (nicknameText.text == "") f.AddField( "nickName", accountText.text);
            else f.AddField( "nickName", nicknameText.text);

            // An empty nickname has already fallen back to the account name, so nickName is always
            // sent. The device id from GC_Utility.ClientSystem.UUID goes with the account, and the
            // password is sent only as its GetMd5 result.
            f.AddField( "uuid",GC_Utility.ClientSystem.UUID());
            f.AddField( "pwd",GC_Utility.Md5.GetMd5(passwordText.text));

            // 默认未选择
            f.AddField( "countryId","-1");
            // 默认保密
            f.AddField( "sex","2");

            // countryId and sex are always sent with fixed defaults, which the player center form
            // can change later.
            var help = GC.WebRequest.GetPostHelper();
            help.RequestFinishListener += Submit_RequestFinishListener;
            GC.WebRequest.Post( api.finalURL, help,f.Form);
        }
        
        /// <summary>
        /// 服务器响应成功
        /// </summary>
        /// <param name="e"></param>
        private void Submit_RequestFinishListener (WebRequestHelper e) {
            GC_UILoading.LoadingFinish();

            var help = (GC_TextWebRequestHelper)e;
            e.RequestFinishListener -= Submit_RequestFinishListener;

            // Logs the raw reply text whether or not the request succeeded.
            print( help.text);

            // Local data is written and the panel closed only when both the request and the
            // service code succeed.
            if (!e.IsError) {
                PelveViaServiceAPI_BaseJSON j = new PelveViaServiceAPI_BaseJSON( help.text, true);
                // 如果code=200
                if (!j.IsError) {
                    // 报告成功
                    GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("player.login.registeredSuccessfully"), 2f, TipsStyle.Success);

                    // 将数据写到本地
                    GC.Player.Data.AccountData.ChangeByJson( j.data);

                    // 需要关闭自身，呼出登陆
                    Close();
                }
            } else {
                GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("player.login.registeredFailed"), 2f, TipsStyle.Error);
            }
        }

        /// <summary>
        /// 获取父窗体
        /// </summary>
        /// <returns></returns>
        GC_UILoginOrReg ParentForm () {
            // Uses the same tag lookup as ToggleBtn_ClickListener, and Close relies on it
            // returning the parent form.
            return GC.UI.GetFormByTag("UI/Player/UI Login Or Reg") as GC_UILoginOrReg;
        }

        /// <summary>
        /// 删除事件
        /// </summary>
        public void Del () {
            nicknameRndBtn.ClickListener -= NicknameRndBtn_ClickListener;
            submitBtn.ClickListener -= SubmitBtn_ClickListener;
            toggleBtn.ClickListener -= ToggleBtn_ClickListener;
        }

        void Close () {
            // Unsubscribes this panel's buttons before the parent form closes.
            Del();
            ParentForm().Close();
        }
    }
}
