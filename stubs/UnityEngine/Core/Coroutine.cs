// Stand-in for Unity's coroutines and yield instructions (engine not rebuilt): a coroutine steps once a frame
// after Update, waiting out WaitForSeconds (game time), nested coroutines and custom yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_Until;
        public WaitForSecondsRealtime(float time) { m_Until = Time.unscaledTime + time; }
        public override bool keepWaiting { get { return Time.unscaledTime < m_Until; } }
    }
    /// <summary>
    /// Coroutine.Step handles neither this nor WaitForFixedUpdate, so yielding either one resumes
    /// at the next frame's coroutine step. Unity resumes the first at the end of the current frame
    /// and the second after the next physics step.
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return !m_Predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting { get { return m_Predicate(); } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal string m_MethodName;
        float m_WaitUntil = -1f;
        Coroutine m_WaitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
        }

        internal void Step()
        {
            if (m_Done) return;
            if (m_Owner == null || !m_Owner.gameObject.activeInHierarchy) { m_Done = true; return; }
            if (m_WaitUntil >= 0f && Time.time < m_WaitUntil) return;
            if (m_WaitFor != null && !m_WaitFor.m_Done) return;
            m_WaitUntil = -1f;
            m_WaitFor = null;
            while (m_Stack.Count > 0)
            {
                IEnumerator top = m_Stack.Peek();
                if (!top.MoveNext()) { m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is WaitForSeconds w) m_WaitUntil = Time.time + w.m_Seconds;
                else if (y is Coroutine c) m_WaitFor = c;
                else if (y is IEnumerator e) { m_Stack.Push(e); continue; }
                return;
            }
            m_Done = true;
        }
    }
}
