// Stand-in for UnityEngine.MonoBehaviour and Coroutine (Unity engine): messages called by name through reflection
// (Awake, OnEnable, OnDisable, Start …), coroutines, and Invoke/InvokeRepeating by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;

        internal override void SetLive(bool live)
        {
            if (destroyed) return;
            if (live && !awoken)
            {
                awoken = true;
                EngineMessages.Call(this, "Awake");
                if (destroyed) return;
                live = go.live;
            }
            bool run = live && enabled;
            if (run != running)
            {
                running = run;
                EngineMessages.Call(this, run ? "OnEnable" : "OnDisable");
            }
            if (!live) StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A null routine returns null quietly in this stub, unlike Unity, which throws a
            // NullReferenceException for it.
            if (routine == null) return null;
            if (go == null || !go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, null);
            PlayerLoop.coroutines.Add(c);
            c.Step(false);
            return c;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineMessages.Find(GetType(), methodName, value != null ? 1 : 0) ?? EngineMessages.Find(GetType(), methodName, 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            Coroutine c = StartCoroutine(e);
            if (c != null) c.methodName = methodName;
            return c;
        }
        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.Has(routine)); }
        public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
        public void StopAllCoroutines() { Stop(c => true); }
        void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in PlayerLoop.coroutines.ToArray()) if (c.owner == this && match(c)) c.Finish();
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return PlayerLoop.invokes.Exists(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return PlayerLoop.invokes.Exists(i => i.owner == this && i.method == methodName); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            SetLive(false);
            if (awoken) EngineMessages.Call(this, "OnDestroy");
            PlayerLoop.Forget(this);
            base.DestroyNow();
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;       // what the top routine yielded
        internal float waitUntil;   // for WaitForSeconds
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name) { this.owner = owner; stack.Push(routine); methodName = name; }
        internal bool Has(IEnumerator e) { return stack.Contains(e); }
        internal void Finish() { done = true; stack.Clear(); PlayerLoop.coroutines.Remove(this); }

        // True when the routine may go on in the given phase (endOfFrame: after LateUpdate).
        internal bool Ready(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= waitUntil;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            return true;
        }

        // Runs the routine until it yields something to wait for, or ends.
        internal void Step(bool resumed)
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                wait = y;
                if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            if (!done) Finish();
        }
    }

    // Finds and calls the engine's messages on behaviours by name, private ones included.
    static class EngineMessages
    {
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> cache = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int args)
        {
            Tuple<Type, string, int> key = Tuple.Create(type, name, args);
            MethodInfo found;
            lock (cache)
            {
                if (cache.TryGetValue(key, out found)) return found;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
                cache[key] = found;
            }
            return found;
        }

        // Calls a message with no argument, or with one (e.g. OnApplicationPause(bool)) where the method takes it.
        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            object[] args = null;
            if (hasArg) { MethodInfo m1 = Find(mb.GetType(), name, 1); if (m1 != null) { m = m1; args = new[] { arg }; } }
            if (m == null) return false;
            object r = Invoke(mb, m, args);
            if (r is IEnumerator && name == "Start") mb.StartCoroutine((IEnumerator)r);
            return true;
        }

        // SendMessage: the value goes to a one-parameter method; a method without parameters is called without it.
        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null && (value != null || !m.GetParameters()[0].ParameterType.IsValueType)) { Invoke(mb, m, new[] { value }); return true; }
            m = Find(mb.GetType(), name, 0);
            if (m == null) return false;
            object r = Invoke(mb, m, null);
            if (r is IEnumerator && mb.gameObject.live) mb.StartCoroutine((IEnumerator)r);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }
    }
}
