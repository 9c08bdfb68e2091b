/*
 * Static helpers for random values, colour parsing, coordinate conversion, camera capture,
 * resource loading and text or image file input and output. Paths are built from dataPath,
 * streamingAssetsPath or persistentDataPath, chosen by ClientSystem.Platform. On Android, reads go
 * through WWW instead of FileStream. The class derives from MonoBehaviour, so Instantiate and
 * Destroy are available to its static methods.
 */
using static GC_Utility;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 全局静态工具。
/// </summary>
public class Global : MonoBehaviour
{
    /// <summary>
    /// 删除父级下所有子级。
    /// </summary>
    /// <param name="p"></param>
    public static void DelAllChild(Transform p)
    {
        // The child count is read once. Destroy is deferred to the end of the frame, so the
        // indexes stay valid during the loop, while SetActive(false) hides each child at once.
        int n = p.childCount;
        for (int i = 0; i < n; i++)
        {
            p.GetChild(i).gameObject.SetActive(false);
            Destroy(p.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 插值。a为当前值，to为目标值。
    /// </summary>
    /// <param name="a"></param>
    /// <param name="to"></param>
    /// <param name="speed"></param>
    /// <returns></returns>
    public static float Lerp(float a, float to, float speed)
    {
        // Not clamped; for example, a 10, to 20 and speed 0.25 give 12.5.
        return a + (to - a) * speed;
    }

    /// <summary>
    /// 将#ff0000格式转换为Color值。
    /// </summary>
    /// <param name="colorStr"></param>
    /// <returns></returns>
    public static Color String2Color(string colorStr)
    {
        string hex = colorStr;
        // Drops the first character only when the string is longer than 6. For example, "#ff8000"
        // becomes "ff8000", which gives the colour (1, 0.502, 0) with alpha 1.
        if (colorStr.Length > 6)
        {
            hex = colorStr.Remove(0, 1);
        }
        int r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        int g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        int b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        return new Color((float)r / 255, (float)g / 255, (float)b / 255);
    }

    /// <summary>
    /// 随机色。
    /// </summary>
    /// <returns></returns>
    public static Color GetRndColor(float d = 1)
    {
        // Each channel is Random.value × d, since the ×255 and /255 cancel. For example, d 0.5
        // keeps every channel within 0 to 0.5.
        return new Color
        {
            r = (UnityEngine.Random.value * 255) * d / 255f,
            g = (UnityEngine.Random.value * 255) * d / 255f,
            b = (UnityEngine.Random.value * 255) * d / 255f,
            a = 1
        };
    }

    public static long NowSecond()
    {
        // Whole seconds from this constructed DateTime to DateTime.Now. Now is local time, so the
        // result is offset from UTC-based seconds by the local time zone.
        System.DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return (System.DateTime.Now.Ticks - d.Ticks) / TimeSpan.TicksPerSecond;
    }

    public static int GetRndInt(int min = 0, int max = 100, int lv = 1)
    {
        // Multiplies the range by lv draws of Random.value, which skews the result toward min as
        // lv grows. For example, 0 to 100 with lv 2 and draws 0.5 and 0.5 gives 25. The value is
        // truncated to an integer; when max < min the product is negative and min is returned.
        float re = max - min;
        for (int i = 0; i < lv; i++)
        {
            re *= UnityEngine.Random.value;
        }
        if (re < 0)
        {
            re = 0;
        }
        return (int)re + min;
    }

    public static float GetRndFloat(float min = 0, float max = 1, float lv = 1f)
    {
        float re = max - min;
        // The integer part of lv sets the number of full draws; the fractional part j blends in
        // one more draw. For example, range 10 with lv 1.5 and a first draw of 0.6 gives 6; a
        // second draw of 0.4 gives 6 × 0.5 + 0.4 × 0.5 × 6 = 4.2, before min is added.
        int i = (int)lv;
        float j = lv - (int)lv;
        for (int n = 0; n < i; n++)
        {
            re *= UnityEngine.Random.value;
        }

        if (j > 0)
        {
            re = re * (1 - j) + UnityEngine.Random.value * j * re;
        }
        re += min;
        return re;
    }

    public static Vector2 World2UIPoint(Transform t, Canvas _canvas, Camera _cam, bool isInt = false)
    {
        RectTransform canvasRect = _canvas.transform as RectTransform;
        Vector2 re;
        // World to screen goes through _cam, then screen to canvas-local through the canvas's own
        // worldCamera. isInt truncates toward zero.
        Vector2 pt = _cam.WorldToScreenPoint(t.position);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, pt, _canvas.worldCamera, out re);
        if (isInt)
        {
            re.x = (int)re.x;
            re.y = (int)re.y;
        }
        return re;
    }

    /// <summary>
    /// 截取一个摄像机的截图，返回图片。
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public static IEnumerator CaptureCamera(Camera camera, Rect rect, Action<Texture2D> callBack)
    {
        // Waiting for the end of the frame lets the rendering finish before the pixels are read.
        yield return new WaitForEndOfFrame();

        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
        Rect r = camera.rect;
        bool b1 = camera.gameObject.activeSelf;
        camera.gameObject.SetActive(true);

        // The camera is rendered full-viewport into the texture, then its rect, active state and
        // target are restored after the callback.
        camera.rect = new Rect(0, 0, 1, 1);
        camera.targetTexture = rt;
        camera.Render();
        RenderTexture.active = rt;

        // ReadPixels copies from RenderTexture.active, which was set just above. The caller's
        // callback receives the new texture and is left to destroy it, as CaptureBegin does.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        callBack(screenShot);

        camera.rect = r;
        camera.gameObject.SetActive(b1);

        camera.targetTexture = null;
        RenderTexture.active = null;
        // The temporary render texture is freed on every call.
        Destroy(rt);
    }

    /// <summary>
    /// 截图，并保存到持久化文件夹中。
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="name"></param>
    public static Texture2D CaptureScreenshot(Rect rect, string name = "")
    {
        // ReadPixels reads the current render target, so this must be called when a finished frame
        // is readable, such as after WaitForEndOfFrame.
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();

        string path = Application.persistentDataPath + "/Screenshot/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // An empty name becomes the current file time, and WriteAllBytes replaces any file of the
        // same name.
        if (name == "")
        {
            name = System.DateTime.Now.ToFileTime().ToString();
        }
        byte[] bytes = screenShot.EncodeToPNG();
        File.WriteAllBytes(path + "Screenshot_" + name + ".png", bytes);

        return screenShot;
    }

    /// <summary>
    /// 资源加载。
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameObject G(string path)
    {
        // Returns null for a missing resource; GP below casts directly, so a missing prefab throws
        // there instead.
        UnityEngine.Object p = Resources.Load(path);
        GameObject a = null;
        if (p != null)
        {
            a = (GameObject)Instantiate(p);
        }
        return a;
    }

    /// <summary>
    /// 资源加载目录固定为预制体文件夹的地址。
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static GameObject GP(string name)
    {
        return (GameObject)Instantiate(Resources.Load("Prefab/" + name));
    }

    /// <summary>
    /// 平台差异化的路径存储适配。
    /// </summary>
    public static string GetClientAssetPath(string p)
    {
        // For example, p "Config/a.txt" in the editor resolves to
        // <dataPath>/StreamingAssets/<streamingAssetsVersion>/Config/a.txt.
        string path = Application.dataPath + "/Raw/" + GC.Config.streamingAssetsVersion + "/" + p;
        // The editor uses StreamingAssets under dataPath and Android uses streamingAssetsPath;
        // any other platform uses the Raw folder.
        if (ClientSystem.Platform() == ClientSystem.Editor)
        {
            path = Application.dataPath + "/StreamingAssets/" + GC.Config.streamingAssetsVersion + "/" + p;
        }
        else if (ClientSystem.Platform() == ClientSystem.Android)
        {
            path = Application.streamingAssetsPath + "/" + GC.Config.streamingAssetsVersion + "/" + p;
        }
        return path;
    }

    /// <summary>
    /// 本地语言包路径。
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static string GetLocalizationAssetPath(string p)
    {
        // Uses the same three-way platform choice as GetClientAssetPath, with
        // "Localization/<active language tag>/" inserted before p.
        string path = Application.dataPath + "/Raw/" + GC.Config.streamingAssetsVersion
            + "/Localization/" + GC.Localization.Language.ActiveLanguageTag + "/" + p;
        if (ClientSystem.Platform() == ClientSystem.Editor)
        {
            path = Application.dataPath + "/StreamingAssets/" + GC.Config.streamingAssetsVersion
            + "/Localization/" + GC.Localization.Language.ActiveLanguageTag + "/" + p;

        }
        else if (ClientSystem.Platform() == ClientSystem.Android)
        {
            path = Application.streamingAssetsPath + "/" + GC.Config.streamingAssetsVersion + "/"
            + "Localization/" + GC.Localization.Language.ActiveLanguageTag + "/" + p;
        }
        return path;
    }

    /// <summary>
    /// Editor备份路径。
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static string GetEditorBackupPath(string p)
    {
        // Splits dataPath on '/' and rebuilds it from index 1, skipping the empty part before the
        // leading slash. It stops at the segment just before "Assets" and appends " Editor
        // Backup/". For example, "/work/Proj/Assets" gives "/work/Proj Editor Backup/" + p.
        string[] q = Application.dataPath.Split('/');
        int n = q.Length;
        string path = "";
        for (int i = 1; i < n; i++)
        {
            path = path + "/" + q[i];
            if (q[i + 1] == "Assets")
            {
                path += " Editor Backup/";
                break;
            }

        }
        path += p;
        return path;
    }

    /// <summary>
    /// 加载图片。
    /// </summary>
    /// <param name="path"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public static Sprite LoadImg(string path, int width = 100, int height = 100)
    {
        // Reads the whole file into memory. LoadImage resizes the texture to the image, but the
        // sprite rect uses width and height, so these should match the image size.
        FileStream stream = new FileStream(GetClientAssetPath(path),
            FileMode.Open, FileAccess.Read);
        stream.Seek(0, SeekOrigin.Begin);
        Byte[] bytes = new byte[stream.Length];
        stream.Read(bytes, 0, (int)stream.Length);
        stream.Close();
        stream.Dispose();
        stream = null;
        Texture2D texture = new Texture2D(width, height);
        texture.LoadImage(bytes);
        return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 加载文本。
    /// </summary>
    /// <param name="path"></param>
    /// <param name="isLanguage">是标准化输出格式的。</param>
    /// <returns></returns>
    public static string LoadTxt(string path, bool isLanguage = false)
    {
        string p = Global.GetClientAssetPath(path);
        // isLanguage switches to the localization path. Off Android, the bytes are decoded as
        // UTF-8.
        if (isLanguage)
        {
            p = Global.GetLocalizationAssetPath(path);
        }
        string a = "";

        if (ClientSystem.Platform() != ClientSystem.Android)
        {
            FileStream stream = new FileStream(p,
               FileMode.Open, FileAccess.Read);
            stream.Seek(0, SeekOrigin.Begin);
            Byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, (int)stream.Length);
            stream.Close();
            stream.Dispose();
            a = Encoding.UTF8.GetString(bytes);
            stream = null;
        }
        else
        {
            // On Android the loop spins until the request finishes, blocking the caller. On error
            // it logs and returns an empty string.
            WWW www = new WWW(p);
            while (true)
            {
                if (www.isDone)
                {
                    break;
                }
            }
            if (www.error != null)
            {
                Debug.LogError("error : " + p);
                return "";
            }
            a = www.text;
        }

        return a;
    }
    public static Sprite LoadResourcesImgToSprite(string path)
    {
        // The sprite covers the whole texture with a centred pivot; the cast requires the resource
        // at path to be a Texture2D.
        UnityEngine.Texture2D t2d = (UnityEngine.Texture2D)Resources.Load(path);
        return UnityEngine.Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// 保存数据至本地文件。
    /// </summary>
    /// <param name="_fold"></param>
    /// <param name="_file"></param>
    /// <param name="_txt"></param>
    public static void SavePersistentText(string _fold, string _file, string _txt)
    {
        string path = Application.persistentDataPath + "/" + _fold + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // FileMode.Create replaces any existing file, and the folder is created first when absent.
        FileStream file = new FileStream(path + _file, FileMode.Create);
        byte[] data = Encoding.UTF8.GetBytes(_txt);
        file.Write(data, 0, data.Length);
        if (file != null)
        {
            file.Close();
        }
    }

    /// <summary>
    /// 加载本地文件。
    /// </summary>
    /// <param name="_fold"></param>
    /// <param name="_file"></param>
    /// <returns></returns>
    public static string LoadPersistentText(string _fold, string _file)
    {
        string re = "";
        string path = Application.persistentDataPath + "/" + _fold + "/";

        if (ClientSystem.Platform() != ClientSystem.Android)
        {
            if (Directory.Exists(path))
            {
                string path2 = path + _file;
                if (File.Exists(path2))
                {
                    FileStream stream = new FileStream(path2,
                     FileMode.Open, FileAccess.Read);
                    stream.Seek(0, SeekOrigin.Begin);
                    Byte[] bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, (int)stream.Length);
                    stream.Close();
                    stream.Dispose();
                    stream = null;
                    re = System.Text.Encoding.UTF8.GetString(bytes);
                }
            }
        }
        else
        {
            WWW www = new WWW(path + _file);
            while (true)
            {
                if (www.isDone)
                {
                    break;
                }
            }
            if (www.error != null)
            {
                Debug.LogError("error : " + path + _file);
                return "";
            }
            re = www.text;
        }
        return re;
    }

    /// <summary>
    /// 保存图片到本地。
    /// </summary>
    /// <param name="t"></param>
    /// <param name="saveFile"></param>
    /// <returns>在本地的文件名</returns>
    public static string Texture2DSaveToPersistentPng(Texture2D t, string saveFile)
    {
        // Writes Image/Screenshot_<name>.png and returns only the name part, not the full path.
        string path = Application.persistentDataPath + "/Image/";

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        if (saveFile == "")
        {
            saveFile = System.DateTime.Now.ToFileTime().ToString();
        }

        byte[] bytes = t.EncodeToPNG();
        File.WriteAllBytes(path + "Screenshot_" + saveFile + ".png", bytes);

        return saveFile;
    }
}
