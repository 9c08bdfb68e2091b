using PelveVia.UI;
using UnityEngine;

/// <summary>
/// 加载场景脚本
/// </summary>
public class Loading : MonoBehaviour
{
    void Start()
    {
        GC_UILoading.Loading();

        // The overlay ends when the scene that SceneJump asked for has loaded.
        GC.Scene.LoadSuccessLstener += LoadSuccessLstener;
        GC.Scene.Load(SceneJump.nextSceneName);
    }

    void LoadSuccessLstener(string loadedSceneName)
    {
        GC.Scene.LoadSuccessLstener -= LoadSuccessLstener;
        GC_UILoading.LoadingFinish();
    }
}
