/*
 * Changes scene after unloading unused assets and forcing a garbage collection; an async jump
 * stores the target in nextSceneName and loads the "Loading" scene instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneJump{

    public static string nextSceneName;

    public static void Jump(string sceneName, bool isAsync = true)
    {
        // 清除内存
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (isAsync)
        {
            nextSceneName = sceneName;
            SceneManager.LoadScene("Loading");
            return;
        }
        
        SceneManager.LoadScene(sceneName);
    }
}
