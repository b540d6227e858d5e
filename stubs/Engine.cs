/*
 * Stand-in for the Unity player loop (not Unity itself): it keeps every live component, sends
 * Awake, OnEnable and Start, runs Update and the coroutines and Invokes that are due on a clock
 * that the host advances, and sends OnApplicationQuit. UnbiasedTime and Time read this clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        public static IEnumerable<GameObject> Objects { get { return objects.FindAll(g => g); } }
        public static bool Loading;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static double Skew;

        public static DateTime Now { get { return DateTime.Now.AddSeconds(Skew); } }

        /// <summary>Forgets every object and restarts the clock, as a fresh process would.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            routines.Clear();
            objects.Clear();
            Errors.Clear();
            Time.time = 0;
            Skew = 0;
            Loading = true;
        }

        /// <summary>Ends the scene load: Awake and OnEnable on every active component, then Start.</summary>
        public static void Begin()
        {
            Loading = false;
            foreach (var b in behaviours.ToArray())
            {
                Wake(b);
            }
            StartPending();
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (Loading || b.awoken || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled) Send(b, "OnEnable");
        }

        static void StartPending()
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        /// <summary>Advances the clock by seconds in frames of at most one second.</summary>
        public static void Wait(double seconds)
        {
            while (seconds > 0)
            {
                // Frames here last up to one second: Wait(3) runs three frames of one second each,
                // so a WaitForSeconds(0.5) begun at time 0 resumes at time 1. In Unity, frame
                // length follows the real frame rate.
                float dt = (float)Math.Min(1.0, seconds);
                Frame(dt);
                seconds -= dt;
            }
        }

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Skew += dt;
            StartPending();
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, "Update");
            }
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
            }
            // Coroutines resume here after LateUpdate, whereas Unity resumes them after Update and
            // before LateUpdate.
            foreach (var r in routines.ToArray())
            {
                if (!r.done && r.waitUntil <= Time.time && r.waitFor == null) r.Step();
                else if (r.waitFor != null && r.waitFor.done) { r.waitFor = null; r.Step(); }
            }
            routines.RemoveAll(r => r.done);
        }

        public static void Quit()
        {
            foreach (var b in behaviours.ToArray()) Send(b, "OnApplicationQuit");
        }

        public static void Pause(bool pause)
        {
            foreach (var b in behaviours.ToArray()) Send(b, "OnApplicationPause", pause);
        }

        public static object Send(object target, string method, params object[] args)
        {
            var m = FindMethod(target.GetType(), method, args.Length);
            try
            {
                return m == null ? null : m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in one message is logged and the loop goes on.
                Errors.Add(e.InnerException);
                Console.Error.WriteLine(method + ": " + e.InnerException);
                return null;
            }
        }

        public static MethodInfo FindMethod(Type t, string method, int argCount)
        {
            for (; t != null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == argCount) return m;
                }
            }
            return null;
        }

        internal static void Stopped(GameObject go)
        {
            foreach (var r in routines)
            {
                if (r.owner.gameObject == go || !r.owner.gameObject.activeInHierarchy) r.done = true;
            }
        }
    }

    public class Routine : Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal bool done;
        internal float waitUntil;
        internal Routine waitFor;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();

        internal void Step()
        {
            while (!done)
            {
                var top = stack.Count > 0 ? stack.Peek() : body;
                if (!top.MoveNext())
                {
                    if (stack.Count == 0) { done = true; return; }
                    stack.Pop();
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds w) { waitUntil = Time.time + w.seconds; return; }
                // Here this waits on the same clock as WaitForSeconds; in Unity it uses unscaled
                // real time and so ignores Time.timeScale.
                if (y is WaitForSecondsRealtime wr) { waitUntil = Time.time + wr.seconds; return; }
                if (y is Routine inner) { if (!inner.done) { waitFor = inner; return; } continue; }
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // Any other yielded value waits until the next frame; in Unity, a
                // WaitForEndOfFrame resumes later in the same frame.
                waitUntil = Time.time + 0.0001f;
                return;
            }
        }
    }
}
