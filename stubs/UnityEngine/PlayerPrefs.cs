// Stand-in for UnityEngine.PlayerPrefs (no Unity runs here): the keys live in PlayerPrefs.json under Application.persistentDataPath, written through on every change.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath ?? "", "PlayerPrefs.json"); }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v = Get(key);
            return v is string ? (string)v : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values().Clear();
                Write();
            }
        }

        private static object Get(string key)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_Lock)
            {
                object v;
                return Values().TryGetValue(key, out v) ? v : null;
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_Lock)
            {
                Values()[key] = value;
                // Each change is written to disk at once here, while Unity keeps changes in memory
                // until PlayerPrefs.Save or a normal quit.
                Write();
            }
        }

        // Loads the file on first use, and again when persistentDataPath has changed since.
        private static Dictionary<string, object> Values()
        {
            string path = FilePath;
            if (s_Values != null && s_LoadedFrom == path) return s_Values;
            s_Values = new Dictionary<string, object>();
            s_LoadedFrom = path;
            if (!File.Exists(path)) return s_Values;
            try
            {
                foreach (JProperty p in JObject.Parse(File.ReadAllText(path)).Properties())
                {
                    if (p.Value.Type == JTokenType.Integer) s_Values[p.Name] = p.Value.Value<int>();
                    else if (p.Value.Type == JTokenType.Float) s_Values[p.Name] = p.Value.Value<float>();
                    else if (p.Value.Type == JTokenType.String) s_Values[p.Name] = p.Value.Value<string>();
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return s_Values;
        }

        private static void Write()
        {
            JObject o = new JObject();
            foreach (KeyValuePair<string, object> kv in s_Values) o[kv.Key] = JToken.FromObject(kv.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(s_LoadedFrom)));
            string temp = s_LoadedFrom + ".tmp";
            File.WriteAllText(temp, o.ToString(Formatting.Indented));
            File.Move(temp, s_LoadedFrom, true);
        }
    }
}
