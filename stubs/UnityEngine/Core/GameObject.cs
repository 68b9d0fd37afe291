// Stand-in for Unity's UnityEngine.GameObject (engine not rebuilt): components, activation, tags, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_DontDestroy, m_IsAsset;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.Attach(this);
            m_Components.Add(m_Transform);
            EngineLoop.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag and compared as plain text here. Unity reports an error
        /// when a tag that is not defined in the project is set, compared or searched for.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return !m_Destroyed && m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool isStatic { get; set; }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = EngineLoop.ActiveStates(this);
            m_ActiveSelf = value;
            EngineLoop.ActivationChanged(before);
        }

        internal Transform ReplaceTransform(Transform t)
        {
            Transform old = m_Transform;
            old.CopyTo(t);
            t.Attach(this);
            Transform parent = old.parent;
            foreach (Transform c in old.m_Children.ToList()) c.m_Parent = t;
            t.m_Children.AddRange(old.m_Children);
            old.m_Children.Clear();
            if (parent != null) { int i = parent.m_Children.IndexOf(old); parent.m_Children[i] = t; t.m_Parent = parent; }
            m_Components[m_Components.IndexOf(old)] = t;
            m_Transform = t;
            return t;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (m_Transform.GetType() == type) return m_Transform;
                return ReplaceTransform((Transform)Activator.CreateInstance(type));
            }
            string ns = type.Namespace ?? "";
            if ((ns.StartsWith("UnityEngine.UI") || ns.StartsWith("UnityEngine.EventSystems")) && !(m_Transform is RectTransform))
                ReplaceTransform(new RectTransform());
            foreach (var req in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            m_Components.Add(c);
            EngineLoop.Defaults(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
        public Component GetComponent(string type) { return m_Components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (Transform c in go.transform.m_Children) Collect(c.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects and their components are searched too. Unity's overload without
            // includeInactive returns only components on active GameObjects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    string path = name.TrimStart('/');
                    if (PathOf(go).EndsWith(path) && (PathOf(go) == path || PathOf(go).EndsWith("/" + path))) return go;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
        internal static string PathOf(GameObject go) { return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name; }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in m_Components.ToList())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= EngineLoop.CallByName(mb, methodName, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// The options argument is ignored, so nothing is logged when no object in the hierarchy
        /// receives the message. Under RequireReceiver, Unity logs an error in that case.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform c in transform.m_Children.ToList()) c.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }
        /// <summary>
        /// Options is ignored here as well, so a missing receiver is never reported, unlike Unity
        /// under RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
