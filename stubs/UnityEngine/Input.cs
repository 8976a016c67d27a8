// Stand-in for the Unity engine: the keyboard, the clock and the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, A, D, J, K, S, W }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // True only in the first frame after the key was pressed.
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // The keyboard's stand-in: a key stays held until it is released.
        public static void Press(KeyCode key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            held.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
