// Stand-in for Unity's MonoBehaviour, coroutines (Coroutine, YieldInstruction, WaitForSeconds) and message calls by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        internal bool awoken, started, onState;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) { Debug.Log("StartCoroutine: routine is null"); return null; }
            if (destroyed || go == null || !go.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Coroutine.running.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    return StartCoroutine((IEnumerator)m.Invoke(this, null));
            }
            Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Coroutine.running) if (c.owner == (object)this) c.done = true;
        }

        // Awake on first activation, then OnEnable/OnDisable as active-and-enabled changes.
        internal void RefreshState()
        {
            if (destroyed || go == null) return;
            if (!awoken && go.activeInHierarchy)
            {
                awoken = true;
                Messages.Send(this, "Awake", false, null);
                if (destroyed) return;
            }
            bool want = enabled && go.activeInHierarchy;
            if (want && !onState) { onState = true; Messages.Send(this, "OnEnable", false, null); }
            else if (!want && onState) { onState = false; Messages.Send(this, "OnDisable", false, null); }
        }

        internal void Kill()
        {
            StopAllCoroutines();
            if (onState) { onState = false; Messages.Send(this, "OnDisable", false, null); }
            if (awoken) Messages.Send(this, "OnDestroy", false, null);
        }

        internal bool Runs => !destroyed && started && enabled && go.activeInHierarchy;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        int resumeFrame;
        double resumeTime = double.MinValue;
        Coroutine waitFor;

        internal Coroutine() { }

        // Runs until the next yield; a yielded IEnumerator runs nested, anything else waits.
        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; ResumeWaiting(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.LogException(e, owner.GetType().Name + " coroutine"); done = true; return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { stack.Push(inner); continue; }
                resumeFrame = Host.frameCount + 1;
                resumeTime = y is WaitForSeconds w ? Time.now + w.seconds : double.MinValue;
                waitFor = y as Coroutine;
                return;
            }
        }

        // A coroutine that yielded this one goes on in the same frame, once this one ends.
        void ResumeWaiting()
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.waitFor == this && !c.owner.destroyed && c.owner.go.activeInHierarchy) { c.waitFor = null; c.Step(); }
        }

        internal static void ResumeAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (c.resumeFrame > Host.frameCount || Time.now < c.resumeTime - 1e-5) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                c.Step();
            }
            running.RemoveAll(c => c.done);
        }
    }

    // Finds message methods by name like Unity: any access level, most-derived class first.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            if (cache.TryGetValue((type, name, hasArg), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (found == null || n == (hasArg ? 1 : 0)) found = m;
                }
            return cache[(type, name, hasArg)] = found;
        }

        internal static bool Send(MonoBehaviour mb, string name, bool hasArg, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, hasArg);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArg ? arg : null };
            try
            {
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // Update and LateUpdate included, unlike Unity, where only Start and similar event
                // methods may be coroutines and an Update coroutine is reported as a script error.
                if (m.Invoke(mb, args) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Host.LogException(e.InnerException, mb.GetType().Name + "." + name); }
            catch (ArgumentException e) { Host.LogException(e, mb.GetType().Name + "." + name); }
            return true;
        }
    }
}
