// Stand-in for UnityEngine: Object, the destroyed-object null semantics, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceID;

        internal int m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
        internal bool m_Destroyed;
        private string m_Name = string.Empty;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? string.Empty; }

        public int GetInstanceID() { return m_InstanceID; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null) return false;
            return this == o;
        }
        public override int GetHashCode() { return m_InstanceID; }

        private static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null, yNull = (object)y == null;
            if (xNull && yNull) return true;
            if (yNull) return x.m_Destroyed;
            if (xNull) return y.m_Destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).gameObject;
            // A child object here marks its root to survive loading, unlike Unity, which only
            // warns that DontDestroyOnLoad works just for root objects and leaves the object as it
            // is.
            if ((object)go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, true, position, rotation);
        }


        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
                foreach (Component c in go.m_Components)
                {
                    if (!type.IsInstanceOfType(c)) continue;
                    Behaviour b = c as Behaviour;
                    if ((object)b != null && !b.enabled) continue;
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        internal Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
            copy.m_Destroyed = false;
            return copy;
        }

        // Called on a fresh copy made by Instantiate, to give it its own copies of mutable state.
        internal virtual void OnCloned() { }

        internal virtual int RuntimeMemorySize { get { return 0; } }

        // Called when the object is destroyed, after the scripts have been told.
        internal virtual void OnDestroyed() { }
    }

    // Instantiate: copies an object; a GameObject is copied with its components and children, and
    // the copies' references to objects inside the copied hierarchy are pointed at the copies. A
    // script copy is a new script given the source's serialized fields (Serialization.CopyFields).
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_RefFields = new Dictionary<Type, FieldInfo[]>();

        // A scene object (sceneObject) keeps the original's name, as a loaded scene's objects do.
        public static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation, bool sceneObject = false)
        {
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                copy.OnCloned();
                return copy;
            }
            if ((object)srcGo == null) srcGo = srcComp.gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> created = new List<GameObject>();
            GameObject root = CloneHierarchy(srcGo, null, map, created);
            root.name = sceneObject ? srcGo.name : srcGo.name + "(Clone)";
            if (place)
            {
                root.transform.m_LocalPosition = position;
                root.transform.m_LocalRotation = rotation;
            }
            else if ((object)srcGo.transform.m_Parent != null)
            {
                root.transform.m_LocalPosition = srcGo.transform.position;
                root.transform.m_LocalRotation = srcGo.transform.rotation;
            }

            foreach (GameObject go in created)
                foreach (Component c in go.m_Components)
                    if (!(c is Transform) && !(c is MonoBehaviour)) Remap(c, map);
            foreach (KeyValuePair<Object, Object> p in map)
                if (p.Key is MonoBehaviour) Serialization.CopyFields(p.Key, p.Value, map);

            foreach (GameObject go in created) PlayerLoop.Register(go);
            foreach (GameObject go in created)
                foreach (Component c in go.m_Components) PlayerLoop.RegisterComponent(c);
            if (root.activeInHierarchy) PlayerLoop.Activate(root);

            if ((object)srcComp != null) return map[srcComp];
            return root;
        }

        private static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject go = new GameObject(src.name, true);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            created.Add(go);
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component copy;
                if (c is MonoBehaviour)
                {
                    // A script is made anew, as the engine makes it; its serialized fields are
                    // copied once the whole hierarchy is mapped.
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
                    copy.m_GameObject = go;
                }
                else
                {
                    copy = (Component)c.CloneObject();
                    copy.m_GameObject = go;
                    copy.ResetForClone();
                    copy.OnCloned();
                }
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children) CloneHierarchy(child.gameObject, t, map, created);
            return go;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in RefFields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v == null) continue;
                Object o = v as Object;
                if ((object)o != null)
                {
                    Object m;
                    if (map.TryGetValue(o, out m)) f.SetValue(c, m);
                    continue;
                }
                Array arr = v as Array;
                if (arr != null)
                {
                    Array copy = null;
                    for (int i = 0; i < arr.Length; i++)
                    {
                        Object e = arr.GetValue(i) as Object;
                        Object m;
                        if ((object)e != null && map.TryGetValue(e, out m))
                        {
                            if (copy == null) copy = (Array)arr.Clone();
                            copy.SetValue(m, i);
                        }
                    }
                    if (copy != null) f.SetValue(c, copy);
                    continue;
                }
                IList list = v as IList;
                if (list != null)
                {
                    IList copy = null;
                    for (int i = 0; i < list.Count; i++)
                    {
                        Object e = list[i] as Object;
                        Object m;
                        if ((object)e != null && map.TryGetValue(e, out m))
                        {
                            if (copy == null)
                            {
                                copy = (IList)Activator.CreateInstance(v.GetType());
                                foreach (object item in list) copy.Add(item);
                            }
                            copy[i] = m;
                        }
                    }
                    if (copy != null) f.SetValue(c, copy);
                }
            }
        }

        private static FieldInfo[] RefFields(Type type)
        {
            lock (s_RefFields)
            {
                FieldInfo[] fields;
                if (s_RefFields.TryGetValue(type, out fields)) return fields;
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Type ft = f.FieldType;
                        if (f.IsInitOnly) continue;
                        if (typeof(Object).IsAssignableFrom(ft) || (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                            || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0])))
                            list.Add(f);
                    }
                }
                fields = list.ToArray();
                s_RefFields[type] = fields;
                return fields;
            }
        }
    }

    /// <summary>
    /// This stub has no CreateInstance, unlike Unity's ScriptableObject, so an instance can only
    /// come from its constructor or from Instantiate.
    /// </summary>
    public class ScriptableObject : Object
    {
    }
}
