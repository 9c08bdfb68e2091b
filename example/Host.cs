// The host: plays the part of the Unity player for the game. It knows each scene as a short list of root
// prefabs, loads the first scene (Entrance), runs frames at 1/Application.targetFrameRate s each and carries
// out typed commands; `show` prints the screen. The tests drive the game through this same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    /// <summary>The scenes table: each scene's root prefabs (Resources paths).</summary>
    public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
    {
        { "Entrance", new[] { "_PelveVia", "Entrance" } },
        { "Loading", new[] { "Loading" } },
        { "Game", new[] { "_Game" } },
    };

    public const string Commands = "wait <s> | click <path> | press <x> <y> | move <x> <y> | release | swipe <x1> <y1> <x2> <y2> | type <path> <text> | show | quit";

    Vector2 m_Mouse;
    bool m_Pressed;

    /// <summary>Starts the game on the Entrance scene with these folders, screen size and random seed.</summary>
    public Host(string dataFolder, string saveFolder, int width = 1280, int height = 720, int seed = 0)
    {
        Directory.CreateDirectory(saveFolder);
        Engine.Reset(Path.GetFullPath(dataFolder), Path.GetFullPath(saveFolder), width, height, seed);
        Engine.SceneRoots = name => Scenes.TryGetValue(name, out var roots) ? roots : null;
        AudioSource.s_Played.Clear();
        Engine.LoadScene("Entrance");
    }

    /// <summary>The data folder that ships with the game (src/, holding Resources and StreamingAssets).</summary>
    public static string DefaultDataFolder()
    {
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) return Path.Combine(d.FullName, "src");
        return "src";
    }

    public static float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

    public void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Step(FrameTime);
    }

    public void Wait(float seconds) { Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }

    /// <summary>Carries out one command line; false once it is `quit`.</summary>
    public bool Run(string line, TextWriter output)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return true;
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        switch (command)
        {
            case "quit": return false;
            case "wait": Wait(n[0]); break;
            case "show": output.Write(Show()); break;
            case "click": if (!Click(rest)) output.WriteLine("nothing to click at '" + rest + "'"); break;
            case "press": Mouse(new Vector2(n[0], n[1]), true); break;
            case "move": Mouse(new Vector2(n[0], n[1]), m_Pressed); break;
            case "release": Mouse(m_Mouse, false); break;
            case "swipe": Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3])); break;
            case "type": if (!Type(rest)) output.WriteLine("no input field at '" + rest + "'"); break;
            default: output.WriteLine("commands: " + Commands); break;
        }
        return true;
    }

    /// <summary>Sets the mouse and runs a frame.</summary>
    public void Mouse(Vector2 position, bool pressed)
    {
        m_Mouse = position;
        m_Pressed = pressed;
        Input.SetMouse(position, pressed);
        Frames(1);
    }

    /// <summary>Presses at one point, drags to the other over ten frames and lets go.</summary>
    public void Swipe(Vector2 from, Vector2 to)
    {
        Mouse(from, true);
        for (int i = 1; i <= 10; i++) Mouse(Vector2.Lerp(from, to, i / 10f), true);
        Mouse(to, false);
    }

    /// <summary>
    /// Clicks the object at that path: its pointer handlers (up the hierarchy), or else, for a 3D object,
    /// a tap of the mouse where the camera that sees it shows it. Then a few frames run.
    /// </summary>
    public bool Click(string path)
    {
        var go = Find(path);
        if (go == null) return false;
        if (!PointerInput.Click(go))
        {
            var cam = CameraFor(go);
            if (cam == null) return false;
            var p = cam.WorldToScreenPoint(go.transform.position);
            Mouse(new Vector2(p.x, p.y), true);
            Mouse(new Vector2(p.x, p.y), false);
        }
        Frames(5);
        return true;
    }

    /// <summary>Types the text into the input field whose path starts the line.</summary>
    public bool Type(string pathAndText)
    {
        for (int i = pathAndText.Length; i > 0; i = pathAndText.LastIndexOf(' ', i - 1))
        {
            var go = Find(pathAndText.Substring(0, i));
            var field = go == null ? null : go.GetComponent<InputField>();
            if (field == null) continue;
            field.text = i < pathAndText.Length ? pathAndText.Substring(i + 1) : "";
            Frames(1);
            return true;
        }
        return false;
    }

    /// <summary>The active object at a path as `show` prints it ("root/child/..."), or null.</summary>
    public static GameObject Find(string path)
    {
        var roots = Engine.Roots.Select(r => r.transform).ToList();
        foreach (var root in roots)
        {
            var found = Find(root, Label(root, roots), path);
            if (found != null) return found.gameObject;
        }
        return null;
    }

    static Transform Find(Transform t, string label, string path)
    {
        if (!t.gameObject.activeInHierarchy || !path.StartsWith(label)) return null;
        if (path.Length == label.Length) return t;
        if (path[label.Length] != '/') return null;
        string rest = path.Substring(label.Length + 1);
        var children = Children(t);
        foreach (var child in children)
        {
            var found = Find(child, Label(child, children), rest);
            if (found != null) return found;
        }
        return null;
    }

    static List<Transform> Children(Transform t) { return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList(); }

    /// <summary>
    /// The object's name in a path: where several active siblings share a name, the first keeps it and each
    /// later one gets its place among them, "name#2", "name#3" and so on in child order.
    /// </summary>
    static string Label(Transform t, List<Transform> siblings)
    {
        int place = siblings.TakeWhile(s => s != t).Count(s => s.name == t.name && s.gameObject.activeInHierarchy) + 1;
        return place == 1 ? t.name : t.name + "#" + place;
    }

    /// <summary>The enabled camera of highest depth whose culling mask holds the object's layer.</summary>
    static Camera CameraFor(GameObject go)
    {
        Camera best = null;
        foreach (var c in Camera.s_All)
            if (!c.m_Destroyed && c.enabled && c.gameObject.activeInHierarchy && (c.cullingMask & (1 << go.layer)) != 0 && (best == null || c.depth > best.depth))
                best = c;
        return best;
    }

    /// <summary>
    /// The screen: each active object with a Text, InputField or click handler (with its text), each active
    /// collider on screen with its screen position, and the sounds that play (and those played since the last show).
    /// </summary>
    public string Show()
    {
        var sb = new StringBuilder();
        var roots = Engine.Roots.Select(r => r.transform).ToList();
        foreach (var root in roots) Show(root, Label(root, roots), sb);
        foreach (var s in AudioSource.s_All)
            if (!s.m_Destroyed && s.isPlaying) sb.AppendLine("sound " + s.name + " playing");
        foreach (var name in AudioSource.s_Played.Distinct()) sb.AppendLine("sound " + name + " played");
        AudioSource.s_Played.Clear();
        return sb.ToString();
    }

    static string Quote(string text) { return "\"" + text.Replace("\n", "\\n") + "\""; }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy) return;
        var text = go.GetComponent<Text>();
        var field = go.GetComponent<InputField>();
        if (field != null) sb.AppendLine("input " + path + ": " + Quote(field.text));
        else if (PointerInput.Clickable(go))
        {
            var label = go.GetComponentInChildren<Text>();
            sb.AppendLine("click " + path + (label != null ? ": " + Quote(label.text) : ""));
        }
        else if (text != null) sb.AppendLine("text " + path + ": " + Quote(text.text));
        var collider = go.GetComponent<Collider>();
        if (collider != null && collider.enabled)
        {
            var cam = CameraFor(go);
            var p = cam == null ? Vector3.zero : cam.WorldToScreenPoint(t.position);
            if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
            {
                sb.AppendLine("collider " + path + " at (" + (int)p.x + ", " + (int)p.y + ")");
            }
        }
        var children = Children(t);
        foreach (var child in children) Show(child, path + "/" + Label(child, children), sb);
    }
}
