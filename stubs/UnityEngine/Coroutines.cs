// Stand-in for UnityEngine: coroutines and yield instructions, and Invoke timers, advanced by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone { get { return m_IsDone; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal float m_ResumeTime;
        internal int m_ResumeFrame;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_Running = new List<Coroutine>();

        public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if ((object)owner.m_GameObject != null && !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_MethodName = methodName;
            c.m_Stack.Push(routine);
            s_Running.Add(c);
            Advance(c);
            return c;
        }

        public static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Running)
                if (ReferenceEquals(c.m_Owner, owner) && !c.m_Done && which(c)) Finish(c);
        }

        public static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            c.m_Wait = null;
        }

        // Runs the coroutine until its next yield; a yielded IEnumerator runs nested in place.
        private static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                if (c.m_Stack.Count == 0) { Finish(c); return; }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_ResumeFrame = Time.frameCount + 1;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) c.m_ResumeTime = Time.time + ws.m_Seconds;
                return;
            }
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime && Time.frameCount >= c.m_ResumeFrame;
            Coroutine other = w as Coroutine;
            if (other != null) return other.m_Done;
            AsyncOperation op = w as AsyncOperation;
            if (op != null) return op.isDone;
            WWW www = w as WWW;
            if (www != null) return www.isDone;
            return Time.frameCount >= c.m_ResumeFrame;
        }

        public static void Run(bool endOfFrame)
        {
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed) { Finish(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
            s_Running.RemoveAll(c => c.m_Done);
        }
    }

    internal static class Invokes
    {
        private sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
            public float Rate;
            public bool Cancelled;
        }

        private static readonly List<Entry> s_Entries = new List<Entry>();

        public static void Add(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_Entries.Add(new Entry { Owner = owner, Method = method, Time = Time.time + delay, Rate = rate });
        }

        public static void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
                if (ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) e.Cancelled = true;
        }

        public static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in s_Entries)
                if (!e.Cancelled && ReferenceEquals(e.Owner, owner) && (method == null || e.Method == method)) return true;
            return false;
        }

        public static void Run()
        {
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
                if (Time.time < e.Time) continue;
                if (e.Rate > 0f) e.Time += e.Rate; else e.Cancelled = true;
                MethodInfo m = PlayerLoop.FindMethod(e.Owner.GetType(), e.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    e.Cancelled = true;
                    continue;
                }
                PlayerLoop.Call(e.Owner, m, null);
            }
            s_Entries.RemoveAll(e => e.Cancelled);
        }
    }
}
