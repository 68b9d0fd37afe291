// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not rebuilt): the component model,
// enabled state, coroutines, Invoke and messages; the lifecycle itself is run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_GameObject;
        internal void Attach(GameObject go) { m_GameObject = go; name = go.name; }
        internal virtual void ResetEngineState(GameObject go) { Attach(go); }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public new string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        /// <summary>
        /// Unity reports an error when the tag is not defined; here this is only a string
        /// comparison with the GameObject's tag.
        /// </summary>
        public bool CompareTag(string t) { return gameObject.tag == t; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return gameObject.GetComponentsInParent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                bool wasOn = isActiveAndEnabled;
                m_Enabled = value;
                EngineLoop.EnabledChanged(this, wasOn);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnableCalled, m_Filled;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal List<EngineLoop.Invocation> m_Invokes = new List<EngineLoop.Invocation>();

        internal override void ResetEngineState(GameObject go)
        {
            base.ResetEngineState(go);
            m_Awoken = m_Started = m_OnEnableCalled = false;
            m_Filled = true;
            m_Coroutines = new List<Coroutine>();
            m_Invokes = new List<EngineLoop.Invocation>();
        }

        public bool useGUILayout { get; set; }
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            m_Coroutines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
            var co = StartCoroutine((IEnumerator)m.Invoke(this, value != null ? new[] { value } : null));
            co.m_MethodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in m_Coroutines) if (c.m_Root == routine) c.m_Done = true; }
        public void StopCoroutine(string methodName) { foreach (var c in m_Coroutines) if (c.m_MethodName == methodName) c.m_Done = true; }
        public void StopAllCoroutines() { foreach (var c in m_Coroutines) c.m_Done = true; }

        public void Invoke(string methodName, float time) { m_Invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { m_Invokes.Add(new EngineLoop.Invocation(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { m_Invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.m_Method == methodName); }
        public bool IsInvoking() { return m_Invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return m_Invokes.Exists(i => i.m_Method == methodName); }
    }
}
