// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent): listener lists invoked in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Runtime listeners (AddListener) and persistent ones (what a scene's inspector wiring holds,
    // which RemoveAllListeners keeps); persistent ones run first.
    public abstract class UnityEventBase
    {
        protected List<Delegate> m_Calls = new List<Delegate>();
        protected List<Delegate> m_Persistent = new List<Delegate>();
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public int GetPersistentEventCount() { return m_Persistent.Count; }
        protected void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
        /// <summary>
        /// Only the last matching listener is removed here, while Unity's RemoveListener removes
        /// every runtime listener with the same target and method.
        /// </summary>
        protected void Remove(Delegate d) { int i = m_Calls.LastIndexOf(d); if (i >= 0) m_Calls.RemoveAt(i); }
        protected void AddPersistent(Delegate d) { if (d != null) m_Persistent.Add(d); }
        protected Delegate[] Snapshot()
        {
            List<Delegate> all = new List<Delegate>(m_Persistent);
            all.AddRange(m_Calls);
            return all.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void AddPersistentListener(UnityAction call) { AddPersistent(call); }
        public void Invoke() { foreach (Delegate d in Snapshot()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void AddPersistentListener(UnityAction<T0> call) { AddPersistent(call); }
        public void Invoke(T0 arg0) { foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0); }
    }
}
