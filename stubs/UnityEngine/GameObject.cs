// Stand-in for UnityEngine: GameObject and Component, the scene's object model (no rendering).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_DontDestroyOnLoad;
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
            PlayerLoop.Register(this);
            PlayerLoop.RegisterComponent(m_Transform);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // Builds the object and its Transform without entering it in the scene.
        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
        }

        internal static GameObject CreateAsset(string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_IsAsset = true;
            return go;
        }

        // An asset or an object put below one (a prefab's parts): not in the scene.
        internal bool InAsset
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (t.m_GameObject.m_IsAsset) return true;
                return false;
            }
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public int layer
        {
            get { return m_Layer; }
            set
            {
                if (value < 0 || value > 31) throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                m_Layer = value;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // This stub accepts any string and turns null into "Untagged". Unity throws when the
            // tag is not defined in the project's tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// This stub only compares the strings, so an undefined tag just gives false. Unity reports
        /// an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                // One walk up: inactive, or part of an asset (InAsset), is not active in the scene.
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_IsAsset) return false;
                return true;
            }
        }

        // The pre-4.0 property: reads whether the object is active in the scene, sets this object only.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            if (!value && was) PlayerLoop.Deactivate(this);
            m_ActiveSelf = value;
            if (value && !was && activeInHierarchy) PlayerLoop.Activate(this);
        }

        public void SetActiveRecursively(bool state)
        {
            bool was = activeInHierarchy;
            if (!state && was) PlayerLoop.Deactivate(this);
            SetSelfRecursively(this, state);
            if (state && activeInHierarchy) PlayerLoop.Activate(this);
        }

        private static void SetSelfRecursively(GameObject go, bool state)
        {
            go.m_ActiveSelf = state;
            foreach (Transform child in go.m_Transform.m_Children) SetSelfRecursively(child.m_GameObject, state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new Type[] { rc.m_Type0, rc.m_Type1 })
                    if (need != null && (object)GetComponent(need) == null) AddComponent(need);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Serialization.FillDefaults(c);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (!InAsset) PlayerLoop.ComponentAdded(c);
            return c;
        }

        public Component AddComponent(string className)
        {
            Type t = PlayerLoop.FindType(className);
            if (t == null) return null;
            return AddComponent(t);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T) r.Add((T)(object)c);
            return r.ToArray();
        }

        public Component GetComponentInChildren(Type type)
        {
            if (activeInHierarchy || InAsset)
            {
                Component c = GetComponent(type);
                if ((object)c != null) return c;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component c = child.m_GameObject.GetComponentInChildren(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(this, type, includeInactive, r);
            return r.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> r = new List<Component>();
            CollectInChildren(this, typeof(T), includeInactive, r);
            T[] a = new T[r.Count];
            for (int i = 0; i < a.Length; i++) a[i] = (T)(object)r[i];
            return a;
        }

        private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !go.InAsset && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add(c);
            foreach (Transform child in go.m_Transform.m_Children) CollectInChildren(child.m_GameObject, type, includeInactive, into);
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.GetComponent(type);
                if ((object)c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Messages.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        private static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            bool received = Messages.Send(go, methodName, parameter);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                received |= Broadcast(child.m_GameObject, methodName, parameter);
            return received;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name;
            bool fromRoot = path.StartsWith("/");
            if (fromRoot) path = path.Substring(1);
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.name != first) continue;
                if (fromRoot && (object)go.m_Transform.m_Parent != null) continue;
                GameObject hit = go;
                if (rest != null)
                {
                    Transform t = go.m_Transform.Find(rest);
                    hit = (object)t == null ? null : t.m_GameObject;
                }
                if ((object)hit != null && hit.activeInHierarchy) return hit;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives null in this stub. Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
                if (go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }
        public bool active { get { return m_GameObject.active; } set { m_GameObject.active = value; } }

        internal override string GetName() { return (object)m_GameObject == null ? base.GetName() : m_GameObject.name; }
        internal override void SetName(string value)
        {
            if ((object)m_GameObject == null) base.SetName(value); else m_GameObject.name = value;
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        internal virtual void ResetForClone() { }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return m_GameObject.GetComponentsInChildren(t, includeInactive); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Light light { get { return GetComponent<Light>(); } }
    }

    // SendMessage: calls the named method, public or not, with no or one argument, on every script.
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        public static bool Send(GameObject go, string methodName, object value)
        {
            if ((object)go == null || go.m_Destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = Find(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new object[] { Argument(ps[0].ParameterType, value) };
                PlayerLoop.Call(c, m, args);
            }
            return received;
        }

        // An animation event hands the receiver the parameter its method takes.
        private static object Argument(Type pt, object value)
        {
            AnimationEvent e = value as AnimationEvent;
            if (e == null || pt.IsInstanceOfType(e)) return value;
            if (pt == typeof(float)) return e.floatParameter;
            if (pt == typeof(int)) return e.intParameter;
            if (pt == typeof(string)) return e.stringParameter;
            return e.objectReferenceParameter;
        }

        private static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo[] candidates;
            lock (s_Cache)
            {
                if (!s_Cache.TryGetValue((type, name), out candidates))
                {
                    List<MethodInfo> list = new List<MethodInfo>();
                    for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
                    candidates = list.ToArray();
                    s_Cache[(type, name)] = candidates;
                }
            }
            MethodInfo none = null;
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (none == null) none = m; continue; }
                Type pt = ps[0].ParameterType;
                if (value is AnimationEvent && (pt == typeof(float) || pt == typeof(int) || pt == typeof(string) || typeof(Object).IsAssignableFrom(pt))) return m;
                if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value)) return m;
            }
            return none;
        }
    }
}
