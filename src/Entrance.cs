/*
 * Drives the intro scene: it fades the logo in on start, fades it out one second before
 * standingTime runs out, then jumps to toScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 入口场景脚本
/// </summary>
public class Entrance:MonoBehaviour
{
    /// <summary>
    /// 前进场景
    /// </summary>
    public string toScene = "";

    /// <summary>
    /// 等待时间
    /// </summary>
    public float standingTime = 4.0f;

    public Fade fadeBg;
    public Fade fadeLogo;


    private AsyncOperation m_Async;

    void Start()
    {
        fadeLogo.FadeIn(0.02f, 1);
        

        // With the default 4 s, the fade-out starts at 3 s and the jump at 4 s.
        Invoke("FadeOut", standingTime - 1);
        Invoke("Jump", standingTime);
    }

    void FadeOut()
    {
        fadeLogo.FadeOut(0.02f);
    }


    void Jump()
    {
        SceneJump.Jump(toScene);
    }
}
