// Stand-in helper (no Unity counterpart): the engine's coroutine scheduler and Invoke timers.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        private sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float rate;
            public bool repeat;
            public bool cancelled;
        }

        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeTimer> s_invokes = new List<InvokeTimer>();

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null || owner.m_destroyed || (object)owner.m_gameObject == null)
            {
                return null;
            }
            GameObject go = owner.m_gameObject;
            if (go.m_isAsset || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + go.m_name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_owner = owner;
            co.m_methodName = methodName;
            co.m_routine = routine;
            co.m_stack.Push(routine);
            s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static Coroutine StartCoroutineByName(MonoBehaviour owner, string methodName, object value, bool hasValue)
        {
            MethodInfo m = Messages.Pick(owner.GetType(), methodName, value, hasValue);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { Messages.Arg(m, value) } : null;
            IEnumerator routine;
            try
            {
                routine = m.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return null;
            }
            if (routine == null)
            {
                return null;
            }
            return StartCoroutine(owner, routine, methodName);
        }

        // Runs the coroutine until its next yield and records what it waits for.
        private static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    co.m_done = true;
                    Debug.LogException(e);
                    return;
                }
                if (co.m_done)
                {
                    return;
                }
                if (!more)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                    {
                        co.m_done = true;
                        ResumeWaiters(co);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                Coroutine other = yielded as Coroutine;
                if (other != null)
                {
                    if (other.m_done)
                    {
                        continue;
                    }
                    co.m_waitFor = other;
                    return;
                }
                // Every yielded value that is neither an enumerator nor a coroutine resumes no
                // sooner than the next frame here; a WaitForSeconds also waits out its time. This
                // includes WaitForEndOfFrame, which Unity resumes later in the same frame, and an
                // AsyncOperation, which Unity waits on until it finishes.
                co.m_resumeFrame = Time.s_frameCount + 1;
                WaitForSeconds wait = yielded as WaitForSeconds;
                co.m_resumeTime = wait != null ? Time.s_time + wait.m_seconds : 0;
                return;
            }
        }

        // Coroutines that yielded this one go on at once when it ends.
        private static void ResumeWaiters(Coroutine finished)
        {
            for (int i = 0; i < s_coroutines.Count; i++)
            {
                Coroutine co = s_coroutines[i];
                if (co.m_waitFor == finished && !co.m_done && !co.m_owner.m_destroyed)
                {
                    co.m_waitFor = null;
                    Advance(co);
                }
            }
        }

        private static void RunCoroutines()
        {
            int count = s_coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = s_coroutines[i];
                if (co.m_done)
                {
                    continue;
                }
                if (co.m_owner.m_destroyed)
                {
                    co.m_done = true;
                    continue;
                }
                if (co.m_waitFor != null)
                {
                    if (!co.m_waitFor.m_done)
                    {
                        continue;
                    }
                    co.m_waitFor = null;
                }
                else if (Time.s_frameCount < co.m_resumeFrame || Time.s_time + 1e-6 < co.m_resumeTime)
                {
                    continue;
                }
                Advance(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine, Coroutine handle)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner != (object)owner || co.m_done)
                {
                    continue;
                }
                if ((methodName != null && co.m_methodName == methodName) ||
                    (routine != null && co.m_routine == routine) ||
                    (handle != null && co == handle))
                {
                    co.m_done = true;
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner == (object)owner)
                {
                    co.m_done = true;
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float rate, bool repeat)
        {
            InvokeTimer t = new InvokeTimer();
            t.owner = owner;
            t.methodName = methodName;
            t.due = Time.s_time + time;
            t.rate = rate;
            t.repeat = repeat;
            s_invokes.Add(t);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeTimer t in s_invokes)
            {
                if (t.owner == (object)owner && (methodName == null || t.methodName == methodName))
                {
                    t.cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeTimer t in s_invokes)
            {
                if (!t.cancelled && t.owner == (object)owner && (methodName == null || t.methodName == methodName))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            int count = s_invokes.Count;
            for (int i = 0; i < count; i++)
            {
                InvokeTimer t = s_invokes[i];
                if (t.cancelled)
                {
                    continue;
                }
                if (t.owner.m_destroyed)
                {
                    t.cancelled = true;
                    continue;
                }
                if (Time.s_time + 1e-6 < t.due)
                {
                    continue;
                }
                if (t.repeat)
                {
                    t.due = t.rate > 0f ? t.due + t.rate : Time.s_time;
                }
                else
                {
                    t.cancelled = true;
                }
                MethodInfo m = Messages.Pick(t.owner.GetType(), t.methodName, null, false);
                if (m == null || m.GetParameters().Length != 0)
                {
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.methodName + " couldn't be called.");
                    continue;
                }
                Call(t.owner, m);
            }
        }

        private static void CompactTimers()
        {
            s_coroutines.RemoveAll(c => c.m_done);
            s_invokes.RemoveAll(t => t.cancelled);
        }
    }
}
