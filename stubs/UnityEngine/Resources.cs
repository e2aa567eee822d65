// Stand-in for UnityEngine: Resources reading text assets from a folder, blank placeholders for other assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        internal override int RuntimeMemorySize { get { return m_Bytes.Length; } }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        internal static string s_Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        // Assets of the built game that the player hands in (EnginePlayer.CreatePrefab).
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

        // The extensions the engine imports as text assets.
        private static readonly string[] s_TextExtensions = { ".bytes", ".txt", ".xml", ".json", ".csv", ".htm", ".html", ".yaml", ".fnt" };

        private static string TextFile(string path)
        {
            string baseName = Path.Combine(s_Folder, path.TrimEnd('/'));
            foreach (string ext in s_TextExtensions)
                if (File.Exists(baseName + ext)) return baseName + ext;
            return null;
        }

        private static string LastPart(string path)
        {
            string p = path.TrimEnd('/');
            int slash = p.LastIndexOf('/');
            return slash < 0 ? p : p.Substring(slash + 1);
        }

        // Drops what earlier loads of this path cached, so a newly handed-in asset is found.
        internal static void Forget(string path)
        {
            List<string> keys = new List<string>();
            foreach (string k in s_Loaded.Keys) if (k.StartsWith(path + "|")) keys.Add(k);
            foreach (string k in keys) s_Loaded.Remove(k);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = path + "|" + systemTypeInstance.FullName;
            Object cached;
            if (s_Loaded.TryGetValue(key, out cached) && cached) return cached;
            Object asset = Create(path, systemTypeInstance);
            if ((object)asset != null) s_Loaded[key] = asset;
            return asset;
        }

        private static Object Create(string path, Type type)
        {
            string name = LastPart(path);
            Object reg;
            if (s_Registered.TryGetValue(path, out reg))
            {
                if (type.IsInstanceOfType(reg)) return reg;
                if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)reg).GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = TextFile(path);
                if (file != null)
                {
                    byte[] data = File.ReadAllBytes(file);
                    PlayerLoop.Trace("Resources.Load " + path + " (" + data.Length + " bytes from " + Path.GetFileName(file) + ")");
                    return new TextAsset(name, data);
                }
                if (type == typeof(TextAsset)) return null;
            }
            // Anything else is a blank stand-in of the asked kind; an untyped load is taken as a prefab.
            if (type == typeof(Object) || type == typeof(GameObject)) return GameObject.CreateAsset(name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                GameObject go = GameObject.CreateAsset(name);
                return go.AddComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> r = new List<Object>();
            // The handed-in assets of that folder, then the files in it.
            string prefix = path.TrimEnd('/') + "/";
            foreach (KeyValuePair<string, Object> p in s_Registered)
                if (p.Key.StartsWith(prefix) && p.Key.IndexOf('/', prefix.Length) < 0 && systemTypeInstance.IsInstanceOfType(p.Value)) r.Add(p.Value);
            string dir = Path.Combine(s_Folder, path);
            if (!Directory.Exists(dir)) return r.ToArray();
            foreach (string file in Directory.GetFiles(dir))
            {
                string rel = (path.TrimEnd('/') + "/" + Path.GetFileNameWithoutExtension(file)).TrimStart('/');
                Object o = Load(rel, systemTypeInstance);
                if ((object)o != null && systemTypeInstance.IsInstanceOfType(o)) r.Add(o);
            }
            return r.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (Object o in s_Loaded.Values)
                if (o && type.IsInstanceOfType(o)) r.Add(o);
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if ((object)assetToUnload == null) return;
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> p in s_Loaded)
                if (ReferenceEquals(p.Value, assetToUnload)) keys.Add(p.Key);
            foreach (string k in keys) s_Loaded.Remove(k);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // Here the operation is already done when it is returned and nothing is freed. In
            // Unity it completes over later frames.
            op.m_IsDone = true;
            return op;
        }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        public Object mainAsset { get; internal set; }

        public bool Contains(string name) { return m_Assets.ContainsKey(name); }

        public Object Load(string name, Type type)
        {
            Object o;
            if (m_Assets.TryGetValue(name, out o) && type.IsInstanceOfType(o)) return o;
            return null;
        }

        public Object[] LoadAll(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (Object o in m_Assets.Values) if (type.IsInstanceOfType(o)) r.Add(o);
            return r.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Assets.Values) Object.DestroyImmediate(o);
            m_Assets.Clear();
            m_Destroyed = true;
        }
    }
}
