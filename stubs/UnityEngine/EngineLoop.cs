// Stand-in for the Unity engine's player loop, on a virtual clock. Not Unity's API: the host
// (example/TableHost) and the tests call RunFrame to run one frame of a given length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeTime;
            public int wakeFrame;
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static KeyCode? nextKey;
        internal static KeyCode? keyDown;

        public static double time { get; private set; }
        private static int frame;

        // The level that Application.LoadLevelAsync last asked for, or null.
        public static string requestedLevel { get; internal set; }

        public static bool hasCoroutines
        {
            get { return routines.Count > 0; }
        }

        // The key is down during the next frame only.
        public static void PressKey(KeyCode key)
        {
            nextKey = key;
        }

        public static void RunFrame(float seconds)
        {
            time += seconds;
            frame++;
            keyDown = nextKey;
            nextKey = null;
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (!behaviours[i].awoken)
                {
                    behaviours[i].awoken = true;
                    call(behaviours[i], "Awake");
                }
            }
            for (int i = 0; i < behaviours.Count; i++)
            {
                if (!behaviours[i].started)
                {
                    behaviours[i].started = true;
                    call(behaviours[i], "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b && b.enabled && b.gameObject.activeSelf)
                {
                    call(b, "Update");
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.wakeFrame <= frame && r.wakeTime <= time + 1e-6)
                {
                    step(r);
                }
            }
            keyDown = null;
            behaviours.RemoveAll(b => !b);
        }

        // Forgets every object, coroutine and key, and sets the clock back to zero.
        public static void Clear()
        {
            behaviours.Clear();
            routines.Clear();
            nextKey = null;
            keyDown = null;
            requestedLevel = null;
            time = 0;
            frame = 0;
        }

        internal static void register(MonoBehaviour b)
        {
            behaviours.Add(b);
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, body = routine };
            routines.Add(r);
            step(r);
        }

        // Calls a script's message method (Awake, Start, Update, OnClick), private ones included.
        internal static void call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(b.name + "." + method + ": " + ex.InnerException);
            }
        }

        private static void step(Routine r)
        {
            if (!r.owner)
            {
                routines.Remove(r);
                return;
            }
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception ex)
            {
                Debug.LogError(r.owner.name + " coroutine: " + ex);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeTime = time + (wait != null ? wait.seconds : 0);
            r.wakeFrame = wait != null ? 0 : frame + 1;
        }
    }
}
