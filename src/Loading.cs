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
        GC.Scene.LoadSuccessListener += LoadSuccessListener;
        GC.Scene.Load(SceneJump.nextSceneName);
    }

    void LoadSuccessListener(string loadedSceneName)
    {
        GC.Scene.LoadSuccessListener -= LoadSuccessListener;
        GC_UILoading.LoadingFinish();
    }
}
