// Stand-in for Unity's Input, Touch, KeyCode, Screen and SleepTimeout (no Unity here): the device state is set by Host (Host.Input.cs); one-frame edges clear after each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    // The keys the game reads.
    public enum KeyCode { Escape = 27, Space = 32, Q = 113 }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        // The one pointer (mouse button 0 = the single touch) and the keys pressed for the coming frame.
        internal static Vector2 pointer = new Vector2(640, 360);
        internal static bool held, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static int touchCount => held || up ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch { position = pointer };
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void EndFrame() { up = false; keys.Clear(); }
        internal static void Reset() { EndFrame(); held = false; pointer = new Vector2(640, 360); }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
