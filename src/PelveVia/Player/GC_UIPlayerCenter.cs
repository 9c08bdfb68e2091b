/*
 * Player profile form. FormOpen fills the fields from GC.Player.Data.AccountData, and the user
 * edits nickname, email, country and sex. Save posts only the changed fields to the
 * player.changeMyInfo service. Buttons are wired in Start. Country picking goes through a
 * GC_UICountrySelectors window, and its choice is held in m_CountryChanged until submit. A
 * successful reply is written back into AccountData, so the next FormOpen shows the saved values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PelveVia.UI;
using PelveVia.WebRequest;

namespace PelveVia.Player {
    public class GC_UIPlayerCenter : GC_UIForm {
        /// <summary> 存储GCool UUI UI路径 </summary>
        public const string TAG = "UI/Player/UI Player Center";

        public InputField accountText;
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
        /// Short name of the country picked in this form; while it is empty, Submit leaves the
        /// country field out.
        /// </summary>
        string m_CountryChanged = "";

        void Start () {
            Window.ActiveCloseBtn = true;
            Window.WindowTitle = GC.Localization.Dict.GetDictByTag("player.center.title");
            logoutBtn.Title = GC.Localization.Dict.GetDictByTag("player.center.logout");
            countryBtn.ClickListener += CountryBtn_ClickListener;
            logoutBtn.ClickListener += Btn_ClickListener;
            saveBtn.ClickListener += Btn_ClickListener;
            nicknameRndBtn.ClickListener += Btn_ClickListener;
        }

        /// <summary>
        /// The logout, save and random-nickname buttons share this handler and are told apart by
        /// reference.
        /// </summary>
        private void Btn_ClickListener (GC_UIButton e) {
            if (e == logoutBtn) Logout();
            else if (e == saveBtn) Submit();
            else if(e==nicknameRndBtn)nicknameInput.text = NicknameCreater.GetRndName();
        }

        private void CountryBtn_ClickListener (GC_UIButton e) {
            // Each click adds a new subscription, and Country_ChoosedListener removes it after one
            // pick, so a selector window reports here at most once.
            GC_UICountrySelectors.OpenUI().ChoosedListener += Country_ChoosedListener;
        }

        private void Country_ChoosedListener (GC_UICountrySelectors e) {
            e.ChoosedListener -= Country_ChoosedListener;

            countryText.text = e.ChoosedCountry.enName;
            countryImg.sprite = GC_Atlas.GetSprite("PelveVia", e.ChoosedCountry.shortName);

            m_CountryChanged = e.ChoosedCountry.shortName;
        }

        private void Logout () {
            GC.Player.Logout();
            GC.UI.FormClose(this);
        }

        private void Submit () { 
            // 如果昵称不合法，不提交
            if (!GC_PlayerAccount.IsNicknameLegal(nicknameInput.text)) return;
            // 如果邮箱是填写了且他不合法，不提交
            if (emailInput.text != "" && !GC_PlayerAccount.IsEmailLegal(emailInput.text)) return;

            // Validation runs first: an illegal nickname, or an email that is filled in but
            // illegal, stops the submit with nothing sent. An empty nickname or email never counts
            // as a change.
            bool hasChanged = false;
            PelveViaServiceAPI_BaseForm f = new PelveViaServiceAPI_BaseForm();
            // 邮件修改
            if (emailInput.text != "" && emailInput.text != GC.Player.Data.AccountData.email) {
                f.AddField( "email",emailInput.text);
                hasChanged = true;
            }

            // 昵称修改
            if (nicknameInput.text != "" && nicknameInput.text != GC.Player.Data.AccountData.nickName) {
                f.AddField( "nickName",nicknameInput.text);
                hasChanged = true;
            }

            // 国家修改
            if (m_CountryChanged != GC.Player.Data.AccountData.countryId && m_CountryChanged != "") {
                f.AddField( "countryId",m_CountryChanged);
                hasChanged = true;
            }

            // 性别修改，性别是一定会被传递过去的，反正强制修改
            f.AddField( "sex",sexSelector.Selected[0]);
            // Sex is always added to the form, but only a difference from the stored value counts
            // as a change; if no field differs, no request is made.
            if (sexSelector.Selected[0] != GC.Player.Data.AccountData.sex.ToString()) {
                hasChanged = true;
            }
            f.Trace();

            if (hasChanged) {
                // Loading is shown after the post starts and is hidden in
                // Submit_RequestFinishListener.
                var api = PelveViaServiceAPI.Instance.GetAPI("player.changeMyInfo");
                var help = GC.WebRequest.GetPostHelper();
                help.RequestFinishListener += Submit_RequestFinishListener;
                GC.WebRequest.Post( api.finalURL, help , f.Form);
                GC_UILoading.Loading();
            }
        }

        private void Submit_RequestFinishListener (WebRequestHelper e) {
            var help = (GC_TextWebRequestHelper)e;
            // Unsubscribes before handling, so a reused helper does not call this form again.
            e.RequestFinishListener -= Submit_RequestFinishListener;
            GC_UILoading.LoadingFinish();

            // There are two checks: e.IsError covers the request itself and j.IsError covers the
            // service's own code. Local data changes only when both pass.
            if (!e.IsError) {
                PelveViaServiceAPI_BaseJSON j = new PelveViaServiceAPI_BaseJSON( help.text, true);
                // 如果code=200
                if (!j.IsError) {
                    // 报告成功
                    GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("tips.thisOperationSucceeds"), 2f, TipsStyle.Success);

                    // 将数据写到本地
                    GC.Player.Data.AccountData.ChangeByJson( j.data);
                }
            } else {
                GC_UITips.Tips(GC.Localization.Dict.GetDictByTag("tips.thisOperationFailed"), 2f, TipsStyle.Error);
            }
        }
        
        /// <summary>
        /// 打开的时候还原成本地值
        /// </summary>
        public override void FormOpen () {
            // Every field is reset from the stored account before base.FormOpen runs, which
            // discards unsaved edits.
            CountryJSON.CountryLi json = CountryJSON.GetCountryById( GC.Player.Data.AccountData.countryId);
            accountText.text = GC.Player.Data.AccountData.account;
            nicknameInput.text = GC.Player.Data.AccountData.nickName;
            emailInput.text = GC.Player.Data.AccountData.email;
            countryText.text = json.enName;
            countryImg.sprite = GC_Atlas.GetSprite("PelveVia", json.shortName);
            // The selector holds strings, so the stored sex goes through ToString to match the
            // comparison in Submit.
            sexSelector.Selected = new string[] { GC.Player.Data.AccountData.sex.ToString() };
            
            base.FormOpen();
        }
    }
}
