// Stand-in for the Unity player loop (no Unity runs here): the scene's roots, the messages of each frame,
// Invoke, coroutines, deferred Destroy and scene loading, plus Time, Application, Screen, Input, Debug,
// Random and LayerMask. The host in example/ drives it through Engine.Reset, Engine.LoadScene and Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The player loop that the host drives frame by frame.</summary>
    public static class Engine
    {
        internal static int s_BuildingAsset;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly HashSet<GameObject> s_Kept = new HashSet<GameObject>();
        static readonly List<MonoBehaviour> s_Running = new List<MonoBehaviour>();
        static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Queue<Action> s_Later = new Queue<Action>();
        static string s_PendingScene;
        static AsyncOperation s_PendingOperation;
        static float s_FixedAccumulator;

        /// <summary>The host's scenes table: a scene's name gives the Resources paths of its root prefabs.</summary>
        public static Func<string, string[]> SceneRoots;

        /// <summary>Runs after each frame (the physics contacts and renderers' trails hook in here).</summary>
        internal static event Action FrameEnd;
        internal static event Action FixedStep;

        sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time, Repeat;
        }

        /// <summary>Ends every object and starts afresh with the host's paths, screen and random seed.</summary>
        public static void Reset(string dataPath, string persistentDataPath, int screenWidth, int screenHeight, int seed)
        {
            foreach (var go in s_Roots.ToArray()) DestroyNow(go);
            s_Roots.Clear(); s_Kept.Clear(); s_Running.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_ToDestroy.Clear();
            lock (s_Later) s_Later.Clear();
            s_PendingScene = null; s_PendingOperation = null; s_FixedAccumulator = 0;
            Application.dataPath = dataPath;
            Application.streamingAssetsPath = dataPath + "/StreamingAssets";
            Application.persistentDataPath = persistentDataPath;
            Application.targetFrameRate = -1;
            Screen.width = screenWidth;
            Screen.height = screenHeight;
            Time.Reset();
            Input.Reset();
            Random.InitState(seed);
            Resources.Reset();
        }

        /// <summary>The scene's root objects, in order.</summary>
        public static IList<GameObject> Roots { get { return s_Roots.AsReadOnly(); } }

        /// <summary>Runs an action at the start of the next frame; safe from any thread.</summary>
        public static void Later(Action action) { lock (s_Later) s_Later.Enqueue(action); }

        /// <summary>Loads a scene at once: ends the roots not kept, then makes the scene's root prefabs.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var go in s_Roots.ToArray())
                if (!s_Kept.Contains(go)) DestroyNow(go);
            var roots = SceneRoots == null ? null : SceneRoots(sceneName);
            if (roots == null) { Debug.LogError("Scene '" + sceneName + "' couldn't be loaded"); return; }
            foreach (var path in roots)
            {
                var prefab = Resources.Load(path) as GameObject;
                if (prefab == null) { Debug.LogError("Scene root '" + path + "' is missing"); continue; }
                Cloner.Instantiate(prefab, null, false, null, null, true);
            }
        }

        internal static AsyncOperation RequestScene(string sceneName)
        {
            s_PendingScene = sceneName;
            return s_PendingOperation = new AsyncOperation();
        }

        /// <summary>One frame of dt seconds: Start, FixedUpdate and physics, Update, Invoke and coroutines, LateUpdate, end of frame.</summary>
        public static void Step(float dt)
        {
            Time.BeginFrame(dt);
            Networking.UnityWebRequest.Settle();
            Action[] later;
            lock (s_Later) { later = s_Later.ToArray(); s_Later.Clear(); }
            foreach (var a in later) Safe(a);
            Input.BeginFrame();
            RunStarts();

            s_FixedAccumulator += Time.deltaTime;
            // There is no maximumDeltaTime cap: one large dt runs as many fixed steps as fit (a
            // one-second frame runs about fifty), whereas Unity clamps a long frame's time.
            while (s_FixedAccumulator >= Time.fixedDeltaTime)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_InFixed = true;
                foreach (var mb in s_Running.ToArray())
                    if (mb.m_Running && mb.m_Started && mb.Msg.FixedUpdate != null) Call(mb, mb.Msg.FixedUpdate);
                FixedStep?.Invoke();
                Time.s_InFixed = false;
            }
            // Contacts are found once per frame, after all fixed steps and even on frames with
            // none, whereas Unity sends collision messages after each physics step inside the
            // fixed loop.
            Physics.DetectContacts();

            foreach (var mb in s_Running.ToArray())
                if (mb.m_Running && mb.m_Started && mb.Msg.Update != null) Call(mb, mb.Msg.Update);
            RunInvokes();
            // Every wait other than WaitForEndOfFrame, WaitForSeconds, AsyncOperation and
            // Coroutine resumes here after Update. WaitForFixedUpdate therefore acts like yield
            // null, instead of resuming after the fixed step as in Unity.
            RunCoroutines(false);
            foreach (var mb in s_Running.ToArray())
                if (mb.m_Running && mb.m_Started && mb.Msg.LateUpdate != null) Call(mb, mb.Msg.LateUpdate);
            FrameEnd?.Invoke();
            RunCoroutines(true);

            foreach (var d in s_ToDestroy.ToArray())
                if (d.Value <= Time.time) { s_ToDestroy.Remove(d); DestroyNow(d.Key); }

            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                var op = s_PendingOperation;
                s_PendingScene = null;
                LoadScene(scene);
                op.Complete();
            }
        }

        #region Messages

        internal static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Calls a message; an exception inside it is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo m, object arg = null)
        {
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, arg == null ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void RunStarts()
        {
            foreach (var mb in s_Running.ToArray())
                if (mb.m_Running && !mb.m_Started)
                {
                    mb.m_Started = true;
                    Call(mb, mb.Msg.Start);
                }
        }

        /// <summary>Awake once the object is active, then OnEnable when enabled.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, mb.Msg.Awake);
            }
            if (mb.m_Enabled && !mb.m_Running && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_Running = true;
                s_Running.Add(mb);
                Call(mb, mb.Msg.OnEnable);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_Running) return;
            mb.m_Running = false;
            s_Running.Remove(mb);
            Call(mb, mb.Msg.OnDisable);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_Active) Activate(child.m_GameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    StopCoroutines(mb, x => true);
                }
            foreach (var child in go.m_Transform.m_Children.ToArray()) Deactivate(child.m_GameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Enabled) Wake(mb);
            else Sleep(mb);
        }

        #endregion

        #region Roots and destruction

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        /// <summary>Marks a copy as a scene object (false) or as an asset (true), with its children.</summary>
        internal static void SetAsset(GameObject go, bool asset)
        {
            go.m_IsAsset = asset;
            foreach (var c in go.m_Transform.m_Children) SetAsset(c.m_GameObject, asset);
        }

        /// <summary>Visits every object of the scene, parents before children.</summary>
        internal static void Walk(Action<GameObject> visit)
        {
            foreach (var go in s_Roots.ToArray()) WalkTree(go, visit);
        }

        static void WalkTree(GameObject go, Action<GameObject> visit)
        {
            if (go.m_Destroyed) return;
            visit(go);
            foreach (var c in go.m_Transform.m_Children.ToArray()) WalkTree(c.m_GameObject, visit);
        }

        internal static void KeepOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // The object's root is kept even when the object is a child; Unity keeps only root
            // objects and ignores the call for others with a warning.
            if (go != null) s_Kept.Add(go.transform.root.gameObject);
        }

        internal static void Destroy(Object o, float t)
        {
            if (!Object.IsNull(o)) s_ToDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                EndTree(go);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                s_Roots.Remove(go);
                s_Kept.Remove(go);
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) End(mb);
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
            }
            else o.m_Destroyed = true;
        }

        static void EndTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) End(mb);
                c.m_Destroyed = true;
            }
            foreach (var child in go.m_Transform.m_Children.ToArray()) EndTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        static void End(MonoBehaviour mb)
        {
            Sleep(mb);
            StopCoroutines(mb, x => true);
            CancelInvoke(mb, null);
            if (mb.m_Awoken && !mb.m_Destroyed) Call(mb, mb.Msg.OnDestroy);
        }

        #endregion

        #region Invoke

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new Invocation { Owner = mb, Method = method, Time = UnityEngine.Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            s_Invokes.RemoveAll(i => i.Owner == (object)mb && (method == null || i.Method == method));
        }

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i) || i.Time > UnityEngine.Time.time) continue;
                if (i.Repeat > 0) i.Time += i.Repeat;
                else s_Invokes.Remove(i);
                if (i.Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                var m = Messages.FindMethod(i.Owner.GetType(), i.Method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
                else Call(i.Owner, m);
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Resume(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (var co in s_Coroutines.ToArray())
                if (co.m_Owner == (object)mb && which(co)) { co.m_Done = true; s_Coroutines.Remove(co); }
        }

        /// <summary>Runs a coroutine up to its next yield and notes what it waits for.</summary>
        static void Resume(Coroutine co)
        {
            co.m_SteppedFrame = Time.frameCount;
            while (!co.m_Done)
            {
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.m_Stack.Clear(); }
                if (!more)
                {
                    if (co.m_Stack.Count > 0) co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) { co.m_Done = true; s_Coroutines.Remove(co); }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
                co.m_Wait = y;
                if (y is WaitForSeconds w) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Owner.m_Destroyed) continue;
                var w = co.m_Wait;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.m_SteppedFrame == Time.frameCount) continue;
                if (w is WaitForSeconds && Time.time < co.m_WaitUntil) continue;
                if (w is AsyncOperation op && !op.isDone) continue;
                if (w is Coroutine other && !other.m_Done) continue;
                Resume(co);
            }
        }

        #endregion
    }

    public static class Time
    {
        static float s_Time, s_DeltaTime, s_Realtime;
        static int s_Frame;
        internal static bool s_InFixed;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_Realtime = 0;
            s_Frame = 0;
            timeScale = 1f;
        }

        internal static void BeginFrame(float dt)
        {
            s_Frame++;
            s_DeltaTime = dt * timeScale;
            s_Time += s_DeltaTime;
            s_Realtime += dt;
        }

        /// <summary>
        /// Stays the frame time inside FixedUpdate too, whereas Unity returns the fixed-step time
        /// there.
        /// </summary>
        public static float time { get { return s_Time; } }

        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }

        public static float realtimeSinceStartup { get { return s_Realtime; } }

        public static int frameCount { get { return s_Frame; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, so platform checks in the game take the Android path
        /// whatever machine runs the host.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string dataPath { get; internal set; } = "";

        public static string persistentDataPath { get; internal set; } = "";

        public static string streamingAssetsPath { get; internal set; } = "";

        /// <summary>
        /// Stored and never read: frames come only when the host calls Step, at whatever dt it
        /// passes, while Unity paces its frames by this value.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;

        public static int height { get; internal set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }

        public static void LogError(object message) { Write(message, LogType.Error); }

        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            // Log goes to standard output, and errors and exceptions go to standard error prefixed
            // with their LogType, in place of Unity's console.
            if (type == LogType.Log) Console.Out.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
        }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        /// <summary>
        /// Always below 1 here, whereas Unity's value and float Range can return their upper bound.
        /// </summary>
        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }

    public static class LayerMask
    {
        /// <summary>The project's layers (Unity's built-in ones and those the game names).</summary>
        static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Layers, layerName); }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>The mouse (and the one touch it makes on a phone), as the host sets it.</summary>
    public static class Input
    {
        static Vector3 s_Position, s_Previous, s_Wanted;
        static bool s_Down, s_WasDown, s_WantDown;

        internal static void Reset()
        {
            s_Position = s_Previous = s_Wanted = Vector3.zero;
            s_Down = s_WasDown = s_WantDown = false;
        }

        /// <summary>The host's mouse: where it is and whether the button is held, from the next frame on.</summary>
        public static void SetMouse(Vector2 position, bool pressed)
        {
            s_Wanted = position;
            s_WantDown = pressed;
        }

        internal static void BeginFrame()
        {
            s_Previous = s_Position;
            s_WasDown = s_Down;
            s_Position = s_Wanted;
            s_Down = s_WantDown;
        }

        public static Vector3 mousePosition { get { return s_Position; } }

        /// <summary>
        /// Only button 0 is modelled; buttons 1 and 2 never read as pressed, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Down; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down && !s_WasDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Down && s_WasDown; }

        /// <summary>"Mouse X" and "Mouse Y" are the mouse's movement this frame at Unity's default sensitivity; others rest at 0.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return (s_Position.x - s_Previous.x) * 0.1f;
            if (axisName == "Mouse Y") return (s_Position.y - s_Previous.y) * 0.1f;
            return 0f;
        }

        /// <summary>
        /// The mouse counts as one touch while pressed and in the frame it is released, whereas in
        /// Unity a mouse gives no touches.
        /// </summary>
        public static int touchCount { get { return s_Down || s_WasDown ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            var phase = !s_WasDown ? TouchPhase.Began : !s_Down ? TouchPhase.Ended
                : s_Position != s_Previous ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { position = s_Position, deltaPosition = s_Position - s_Previous, phase = phase };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }

        /// <summary>Loads the scene at the end of this frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestScene(sceneName); }
    }
}
