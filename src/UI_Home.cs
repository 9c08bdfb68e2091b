/*
 * Home-screen panel that routes its buttons to the 3D home menu and keeps a diamond counter in
 * step with player data. Awake finds the menu by scene path and subscribes all buttons to one
 * dispatcher, then on the Android platform id unhooks the diamond and VIP buttons and hides the
 * VIP one. Open and Hide toggle the panel together with the menu.
 */
using UnityEngine;
using UnityEngine.UI;

using PelveVia.UI;
using PelveVia.Director;


public class UI_Home : GC_UIWeiget {
    
    public GC_UIButton clearBtn;
    public GC_UIButton diamondBtn;
    public GC_UIButton playerBtn;
    public GC_UIButton vipBtn;
    public GC_UIButton rankingBtn;
    public GC_UIButton settingBtn;

    public Text diamondText;
    private HomeMenu m_HomeMenu3D;

    public override void Awake ()
    {
        base.Awake ();

        // Find by full path returns null when the object is absent, and GetComponent on that null
        // then throws.
        m_HomeMenu3D = GameObject.Find ("_Game/Scenery/Home Menu 3D").GetComponent<HomeMenu>();

        clearBtn.ClickListener += Btn_ClickListener;
        diamondBtn.ClickListener += Btn_ClickListener;
        playerBtn.ClickListener += Btn_ClickListener;
        vipBtn.ClickListener += Btn_ClickListener;
        rankingBtn.ClickListener += Btn_ClickListener;
        settingBtn.ClickListener += Btn_ClickListener;

        ElapseTime = 0.2f;

        // The diamond button stays visible but stops responding on Android; with the shown
        // Platform this branch always runs.
        if(GC_Utility.ClientSystem.Platform()==GC_Utility.ClientSystem.Android){
            diamondBtn.ClickListener -= Btn_ClickListener;
            vipBtn.ClickListener -= Btn_ClickListener;
            vipBtn.G.SetActive (false);
        }
    }
    void Btn_ClickListener (GC_UIButton e)
    {
        if(e==clearBtn){
            GC.Save.Clear();
        }else if(e == diamondBtn || e == vipBtn){
            m_HomeMenu3D.MenuJump ("Vip");
        }else if(e == rankingBtn){
            m_HomeMenu3D.MenuJump ("Ranking");
        }else if(e == settingBtn){
            m_HomeMenu3D.MenuJump ("Setting");
        }else if(e == playerBtn){
            m_HomeMenu3D.MenuJump ("Player");
        }
    }
    public void Open()
    {
        diamondText.text = GC.Player.Data.PlayerProperty.Diamond.ToString();
        G.SetActive (true);
        m_HomeMenu3D.Open ();
    }
    public void Hide()
    {
        G.SetActive (false);
        m_HomeMenu3D.Close ();
    }

    public override void OnElapseUpdate ()
    {
        // Re-reads the diamond count on each elapse update, so changes made elsewhere show without
        // reopening the panel.
        diamondText.text = GC.Player.Data.PlayerProperty.Diamond.ToString();
    }
}
