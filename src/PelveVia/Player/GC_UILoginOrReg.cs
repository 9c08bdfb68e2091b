/*
 * Holds the login and registration panels and shows one at a time. Toggle takes the name of the
 * panel now visible: "Login" switches to registration with its title and a 420 by 450 size, and
 * any other value switches to login at 360 by 330. Close detaches both panels' button handlers
 * before closing the form.
 */
using UnityEngine;
using PelveVia.UI;

namespace PelveVia.Player {
    public class GC_UILoginOrReg : GC_UIForm {
        public const string TAG = "UI/Player/UI Login Or Reg";

        public GC_UILogin uiLogin;
        public GC_UIReg uiReg;

        void Start() {
            Window.ActiveCloseBtn = true;
        }

        //切换
        public void Toggle(string now) {
            uiReg.G.SetActive(false);
            uiLogin.G.SetActive(false);
            if (now == "Login") {
                Window.WindowTitle = Localization.Dict.GetDictByTag("player.login.reg");
                uiReg.G.SetActive(true);
                RT.sizeDelta = new Vector2(420, 450);
            } else {
                Window.WindowTitle = Localization.Dict.GetDictByTag("player.login.login");
                uiLogin.G.SetActive(true);
                RT.sizeDelta = new Vector2(360, 330);
            }
        }

        
        public void Close() {
            uiLogin.Del();
            uiReg.Del();
            GC.UI.FormClose(this);
        }
    }
}
