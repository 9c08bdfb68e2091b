// Stand-in for Unity's Resources and Instantiate (no Unity runs here). A prefab is read from
// Resources/<path>.json in the plain prefab format that README.md describes; Instantiate deep-copies a hierarchy
// with its components' serialized fields, and references inside the copy point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void Reset() { s_Cache.Clear(); }

        internal static string Root { get { return Application.dataPath + "/Resources/"; } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A prefab from Resources/path.json, a sprite atlas from its placeholder file; no file gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(SpriteAtlas))
                return File.Exists(Root + path + ".spriteatlas") ? Asset(path, systemTypeInstance) : null;
            // Only .json prefabs and sprite atlases load here. Asking for any other asset type,
            // such as a texture or an audio clip, gives null even when a file exists, where Unity
            // would load that asset from Resources.
            if (!File.Exists(Root + path + ".json")) return null;
            if (!s_Cache.TryGetValue(path, out var prefab) || prefab == null)
                prefab = PrefabLoader.Load(path, go => s_Cache[path] = go);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)) return prefab;
            return typeof(Component).IsAssignableFrom(systemTypeInstance) ? ((GameObject)prefab).GetComponent(systemTypeInstance) : null;
        }

        /// <summary>A blank placeholder asset of that name (art is not shipped), the same one for the same name.</summary>
        internal static Object Asset(string name, Type type)
        {
            string key = type.Name + ":" + name;
            if (s_Cache.TryGetValue(key, out var o)) return o;
            o = (Object)Activator.CreateInstance(type, true);
            o.name = name.Substring(name.LastIndexOf('/') + 1);
            return s_Cache[key] = o;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is already complete when it is returned, and nothing is freed, while
            // Unity unloads unreferenced assets over later frames.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    /// <summary>Builds prefab assets from their JSON files.</summary>
    internal static class PrefabLoader
    {
        sealed class Pending
        {
            public object Target;
            public string Name;
            public JToken Value;
        }

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static GameObject Load(string path, Action<GameObject> built)
        {
            var json = JObject.Parse(File.ReadAllText(Resources.Root + path + ".json"));
            var pending = new List<Pending>();
            GameObject root;
            Engine.s_BuildingAsset++;
            try
            {
                root = Build(json, null, pending);
                built(root);
                foreach (var p in pending)
                {
                    try { SetMember(p.Target, p.Name, p.Value, root); }
                    catch (Exception e) { Debug.LogError("Prefab " + path + ": " + p.Target.GetType().Name + "." + p.Name + ": " + e.Message); }
                }
            }
            finally { Engine.s_BuildingAsset--; }
            return root;
        }

        static GameObject Build(JObject j, Transform parent, List<Pending> pending)
        {
            GameObject go = null;
            if (j["prefab"] != null)
            {
                var nested = Resources.Load((string)j["prefab"]) as GameObject;
                if (nested == null) Debug.LogError("Nested prefab '" + j["prefab"] + "' is missing");
                else go = (GameObject)Cloner.Instantiate(nested, null, false, null, null, true);
            }
            if (go == null) go = new GameObject((string)j["name"] ?? "GameObject");
            if (j["name"] != null) go.m_Name = (string)j["name"];
            if (j["active"] != null) go.m_Active = (bool)j["active"];
            if (j["tag"] != null && (string)j["tag"] != "") go.tag = (string)j["tag"];
            if (j["layer"] != null) go.layer = (int)j["layer"];
            var t = (RectTransform)go.m_Transform;
            if (j["position"] != null) t.m_LocalPosition = (Vector3)Convert(j["position"], typeof(Vector3), null, null);
            if (j["rotation"] != null) t.m_LocalRotation = (Quaternion)Convert(j["rotation"], typeof(Quaternion), null, null);
            if (j["scale"] != null) t.m_LocalScale = (Vector3)Convert(j["scale"], typeof(Vector3), null, null);
            if (j["anchoredPosition"] != null) t.anchoredPosition = (Vector2)Convert(j["anchoredPosition"], typeof(Vector2), null, null);
            if (j["sizeDelta"] != null) t.m_SizeDelta = (Vector2)Convert(j["sizeDelta"], typeof(Vector2), null, null);
            if (parent != null) t.SetParent(parent, false);

            var claimed = new HashSet<Component>();
            if (j["components"] is JArray components)
                foreach (JObject c in components)
                {
                    var type = FindType((string)c["type"]);
                    Component comp = null;
                    foreach (var existing in go.m_Components)
                        if (existing.GetType() == type && !claimed.Contains(existing)) { comp = existing; break; }
                    if (comp == null) comp = go.AddComponent(type);
                    claimed.Add(comp);
                    foreach (var prop in c.Properties())
                        if (prop.Name != "type") pending.Add(new Pending { Target = comp, Name = prop.Name, Value = prop.Value });
                }
            if (j["children"] is JArray children)
                foreach (JObject child in children) Build(child, go.m_Transform, pending);
            return go;
        }

        /// <summary>A component type by its full name, or by its plain name when that is unique.</summary>
        static Type FindType(string name)
        {
            if (s_Types.Count == 0)
            {
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (var type in types)
                    {
                        if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) continue;
                        s_Types[type.FullName] = type;
                        s_Types[type.Name] = s_Types.ContainsKey(type.Name) && s_Types[type.Name] != type ? null : type;
                    }
                }
            }
            if (s_Types.TryGetValue(name, out var t) && t != null) return t;
            throw new Exception("No component type '" + name + "'");
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, all);
                if (f != null) return f;
                var p = t.GetProperty(name, all);
                if (p != null && p.CanWrite) return p;
            }
            return null;
        }

        static void SetMember(object target, string name, JToken value, GameObject root)
        {
            var member = FindMember(target.GetType(), name);
            if (member is FieldInfo f) f.SetValue(target, Convert(value, f.FieldType, root, f.GetValue(target)));
            else if (member is PropertyInfo p) p.SetValue(target, Convert(value, p.PropertyType, root, p.CanRead ? p.GetValue(target) : null));
            else throw new Exception("no field or property of that name");
        }

        static float[] Floats(JToken v)
        {
            var a = (JArray)v;
            var r = new float[a.Count];
            for (int i = 0; i < r.Length; i++) r[i] = (float)a[i];
            return r;
        }

        internal static Color ParseColor(string s)
        {
            s = s.TrimStart('#');
            Func<int, float> c = i => System.Convert.ToInt32(s.Substring(i, 2), 16) / 255f;
            return new Color(c(0), c(2), c(4), s.Length >= 8 ? c(6) : 1f);
        }

        static object Convert(JToken v, Type t, GameObject root, object current)
        {
            if (v.Type == JTokenType.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return (string)v;
            if (t.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(t, (string)v, true) : Enum.ToObject(t, (long)v);
            if (t == typeof(Vector2)) { var a = Floats(v); return new Vector2(a[0], a[1]); }
            if (t == typeof(Vector3)) { var a = Floats(v); return new Vector3(a[0], a[1], a.Length > 2 ? a[2] : 0); }
            if (t == typeof(Quaternion)) { var a = Floats(v); return a.Length == 4 ? new Quaternion(a[0], a[1], a[2], a[3]) : Quaternion.Euler(a[0], a[1], a[2]); }
            if (t == typeof(Rect)) { var a = Floats(v); return new Rect(a[0], a[1], a[2], a[3]); }
            if (t == typeof(Color))
            {
                if (v.Type == JTokenType.String) return ParseColor((string)v);
                var a = Floats(v);
                return new Color(a[0], a[1], a[2], a.Length > 3 ? a[3] : 1f);
            }
            if (t.IsPrimitive) return v.ToObject(t);
            if (t.IsArray)
            {
                var items = (JArray)v;
                var array = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Convert(items[i], t.GetElementType(), root, null), i);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (JArray)v) list.Add(Convert(item, t.GetGenericArguments()[0], root, null));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference((string)v, t, root);
            if (v is JObject o)
            {
                var instance = current ?? Activator.CreateInstance(t, true);
                foreach (var prop in o.Properties()) SetMember(instance, prop.Name, prop.Value, root);
                return instance;
            }
            return v.ToObject(t);
        }

        /// <summary>"/" + a path from the prefab's root, or the Resources path of a prefab or asset.</summary>
        static Object Reference(string s, Type t, GameObject root)
        {
            GameObject go;
            if (s.StartsWith("/"))
            {
                var found = s == "/" ? root.m_Transform : root.m_Transform.Find(s.Substring(1));
                if (found == null) throw new Exception("no object at '" + s + "'");
                go = found.m_GameObject;
            }
            else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                go = Resources.Load(s) as GameObject;
                if (go == null) throw new Exception("no prefab '" + s + "'");
            }
            else return Resources.Load(s, t) ?? (t == typeof(AudioClip) ? null : Resources.Asset(s, t));
            if (t == typeof(GameObject)) return go;
            var c = go.GetComponent(t);
            if (c == null) throw new Exception("no " + t.Name + " on '" + s + "'");
            return c;
        }
    }

    /// <summary>Instantiate's deep copy.</summary>
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation, bool keepName = false)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null) return original.CloneAsset();

            var map = new Dictionary<Object, Object>();
            bool intoAsset = Engine.s_BuildingAsset > 0;
            GameObject copy;
            Engine.s_BuildingAsset++;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);
                copy.m_Name = keepName ? source.m_Name : source.m_Name + "(Clone)";
                if (!Object.IsNull(parent)) copy.m_Transform.SetParent(parent, worldPositionStays);
                if (position.HasValue) copy.m_Transform.position = position.Value;
                if (rotation.HasValue) copy.m_Transform.rotation = rotation.Value;
            }
            finally { Engine.s_BuildingAsset--; }

            if (!intoAsset && (Object.IsNull(parent) || !parent.m_GameObject.m_IsAsset))
            {
                Engine.SetAsset(copy, false);
                if (Object.IsNull(parent)) Engine.AddRoot(copy);
                Engine.HierarchyChanged(copy, false);
            }
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.m_Name) { layer = source.layer };
            go.m_Active = source.m_Active;
            go.tag = source.tag;
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.m_Transform.m_Children)
            {
                var childCopy = CloneTree(child.m_GameObject, map);
                childCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, f.GetValue(target)));
        }

        /// <summary>A serialized value of the copy. As Unity's serializer, it gives no null string, array, list or serializable class.</summary>
        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, object current)
        {
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (v == null && declared == typeof(string)) return "";
            if (v == null && declared.IsArray) return Array.CreateInstance(declared.GetElementType(), 0);
            if (v == null && !typeof(Object).IsAssignableFrom(declared) && declared.IsClass && (declared.IsSerializable || declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>)))
                v = Activator.CreateInstance(declared, true);
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, null), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) list.Add(CopyValue(item, t.GetGenericArguments()[0], map, null));
                return list;
            }
            if (t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly)
            {
                var copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, t, map);
                return copy;
            }
            return current;
        }
    }
}
