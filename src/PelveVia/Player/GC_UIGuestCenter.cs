/*
 * Guest account form. FormOpen fills the fields from the stored account data, and the country
 * button opens a chooser whose pick updates the label, flag and m_CountryChanged. Save validates
 * the inputs, builds a form and posts it to the "player.completeGuestInfo" API when anything
 * differs from the stored data. A server reply free of errors is written back into the account
 * data. Logout logs the player out and closes the form.
 */
using UnityEngine;
using UnityEngine.UI;
using PelveVia.UI;
using PelveVia.WebRequest;

namespace PelveVia.Player {
    public class GC_UIGuestCenter  : GC_UIForm {
        public const string TAG = "UI/Player/UI Guest Center";

        public InputField accountInput;
        public InputField pwdInput;
        public InputField nicknameInput;
        public InputField emailInput;
        public GC_UIButton countryBtn;
        public Text countryText;
        public Image countryImg;
        public GC_UISelector sexSelector;
        public GC_UIButton nicknameRndBtn;
        public GC_UIButton logoutBtn;
        public GC_UIButton saveBtn;
        /// <summary>
        /// Short name of the selected country. FormOpen seeds it with the stored countryId, so an
        /// untouched chooser compares equal in Submit.
        /// </summary>
        string m_CountryChanged = "";

        void Start() {
            Window.ActiveCloseBtn = true;
            Window.WindowTitle = Localization.Dict.GetDictByTag("player.guestCenter.title");
            logoutBtn.Title = Localization.Dict.GetDictByTag("player.center.logout");
            countryBtn.ClickListener += CountryBtn_ClickListener;
            logoutBtn.ClickListener += Btn_ClickListener;
            saveBtn.ClickListener += Btn_ClickListener;
            nicknameRndBtn.ClickListener += Btn_ClickListener;
        }

        //--------------------
        //-- 按钮点击
        //--------------------
        private void Btn_ClickListener(GC_UIButton e) {
            if(e == logoutBtn) {
                Logout();
            }else if (e == saveBtn) {
                Submit();
            }else if (e == nicknameRndBtn) {
                nicknameInput.text = NicknameCreater.GetRndName();
            }
        }

        //--------------------
        //-- 选择地区
        //--------------------
        private void CountryBtn_ClickListener(GC_UIButton e) {
            // A new subscription is added on every opening, and the handler removes itself once a
            // country is picked.
            GC_UICountrySelectors.OpenUI()
                .ChoosedListener += Country_ChoosedListener;
        }

        private void Country_ChoosedListener(GC_UICountrySelectors e) {
            e.ChoosedListener -= Country_ChoosedListener;
            countryText.text = e.ChoosedCountry.enName;
            countryImg.sprite = GC_Atlas.GetSprite("PelveVia", e.ChoosedCountry.shortName);
            m_CountryChanged = e.ChoosedCountry.shortName;
        }

        //--------------------
        //-- 退出登录
        //--------------------
        private void Logout() {
            GC.Player.Logout();
            GC.UI.FormClose(this);
        }

        //--------------------
        //-- 提交
        //--------------------
        private void Submit() {

            // Validation uses all four fields, including the password, before any change is
            // checked.
            bool isLegal = GC_PlayerAccount.IsRegLegal(new GC_PlayerAccount {
                account = accountInput.text,
                password = pwdInput.text,
                nickName = nicknameInput.text,
                email = emailInput.text
            });
            if (!isLegal)
                return;

            bool isChangeComplete = false;
            PelveViaServiceAPI_BaseForm forms = new PelveViaServiceAPI_BaseForm();
            // Email and nickname are sent only when non-empty and different from the stored
            // values, so an empty box leaves that field out of the request.
            if (emailInput.text != "" && emailInput.text != GC.Player.Data.AccountData.email) {
                forms.AddField("email", emailInput.text);
                isChangeComplete = true;
            }
            if(nicknameInput.text != "" && nicknameInput.text != GC.Player.Data.AccountData.nickName) {
                forms.AddField("nickName", nicknameInput.text);
                isChangeComplete = true;
            }
            // A change to account, country or sex only marks the form as changed, since those
            // fields are added below in every request.
            if (accountInput.text != GC.Player.Data.AccountData.account || m_CountryChanged != GC.Player.Data.AccountData.countryId
                || sexSelector.Selected[0] != GC.Player.Data.AccountData.sex.ToString()) {
                isChangeComplete = true;
            }
            forms.AddField("countryId", m_CountryChanged);
            forms.AddField("account", accountInput.text);
            // Only the MD5 hash of the typed password is sent, as in the login widget.
            forms.AddField("pwd", GC_Utility.Md5.GetMd5(pwdInput.text));
            forms.AddField("sex", sexSelector.Selected[0]);
            forms.Trace();

            //有东西改动了，就上传服务器
            if (isChangeComplete) {
                PelveViaAPIData api = PelveViaServiceAPI.Instance.GetAPI("player.completeGuestInfo");
                var web = GC.WebRequest.GetPostHelper();
                web.RequestFinishListener += Submit_RequestFinishListener;
                GC.WebRequest.Post(api.finalURL, web, forms.Form);
                UI.GC_UILoading.Loading();
            }
        }

        private void Submit_RequestFinishListener(WebRequestHelper e) {
            // The cast relies on GetPostHelper returning a text helper.
            var web = (GC_TextWebRequestHelper)e;
            e.RequestFinishListener -= Submit_RequestFinishListener;
            UI.GC_UILoading.LoadingFinish();
            // A tip appears for a transport error or for a successful reply, and only the
            // successful reply updates the account data from json.data.
            if (!e.IsError) {
                PelveViaServiceAPI_BaseJSON json = new PelveViaServiceAPI_BaseJSON(web.text, true);
                print(web.text);
                if (!json.IsError) {
                    UI.GC_UITips.Tips(Localization.Dict.GetDictByTag("tips.thisOperationSucceeds"), 2.0f, TipsStyle.Success);
                    GC.Player.Data.AccountData.ChangeByJson(json.data);
                    return;
                }
            } else {
                UI.GC_UITips.Tips(Localization.Dict.GetDictByTag("tips.thisOperationFailed"), 2.0f, TipsStyle.Error);
            }
        }

        //-------------
        //--Override
        //-------------
        public override void FormOpen() {
            // The assignment inside the call also resets m_CountryChanged, so reopening the form
            // discards an earlier unsaved country pick.
            CountryJSON.CountryLi thisCountry = CountryJSON.GetCountryById(m_CountryChanged = GC.Player.Data.AccountData.countryId);
            accountInput.text = GC.Player.Data.AccountData.account;
            nicknameInput.text = GC.Player.Data.AccountData.nickName;
            emailInput.text = GC.Player.Data.AccountData.email;
            countryText.text = thisCountry.enName;
            countryImg.sprite = GC_Atlas.GetSprite("PelveVia", thisCountry.shortName);
            // Sex is held as its string form so that Submit can compare the selector value with
            // AccountData.sex.ToString().
            sexSelector.Selected = new string[] { GC.Player.Data.AccountData.sex.ToString() };
            base.FormOpen();
        }
    }
}
