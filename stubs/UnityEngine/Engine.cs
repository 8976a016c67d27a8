// Stand-in for the Unity engine: its player loop, which runs whole frames of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour b, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<GameObject, double> destroys = new Dictionary<GameObject, double>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long frame;
        static double now => frame * 0.02;

        // Start on each behaviour not yet started, then FixedUpdate and Update; an object made during a frame starts in the next one.
        public static void Step(int frames = 1)
        {
            for (var n = 0; n < frames; n++)
            {
                Input.BeginFrame();
                var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in live.Where(b => Runs(b) && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (var b in live.Where(b => Runs(b) && b.started)) Call(b, "FixedUpdate");
                foreach (var b in live.Where(b => Runs(b) && b.started)) Call(b, "Update");
                frame++;
                foreach (var i in invokes.Where(i => i.at <= now + 1e-6).OrderBy(i => i.at).ToList())
                {
                    invokes.Remove(i);
                    if (i.b != null) Call(i.b, i.method);
                }
                foreach (var o in destroys.Where(d => d.Value <= now + 1e-6).Select(d => d.Key).ToList())
                    Remove(o);
            }
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        // Forgotten objects compare equal to null, as destroyed ones do.
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Remove(o);
            invokes.Clear();
            destroys.Clear();
            frame = 0;
            Input.Reset();
            Physics2D.ignored.Clear();
            SceneManagement.SceneManager.active = default;
        }

        internal static void Invoke(MonoBehaviour b, string method, float time) => invokes.Add((b, method, now + time));

        // The earliest destroy wins when one is asked for again.
        internal static void Destroy(GameObject o, float time)
        {
            if (o == null) return;
            var at = now + time;
            if (!destroys.TryGetValue(o, out var old) || at < old) destroys[o] = at;
        }

        static void Remove(GameObject o)
        {
            destroys.Remove(o);
            o.destroyed = o.transform.destroyed = true;
            foreach (var c in o.components) c.destroyed = true;
            foreach (var child in o.transform.children.ToList()) Remove(child.owner);
            objects.Remove(o);
        }

        // An exception thrown by a script is printed and the frame goes on, as the engine logs it.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
