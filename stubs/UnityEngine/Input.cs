// Stand-in for the Unity engine: keyboard, mouse and touch input, set by the host before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, A, D, J, L, R, LeftArrow, RightArrow, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), tapped = new HashSet<KeyCode>();
        static bool touched;

        public static Vector3 mousePosition { get; set; }
        public static bool anyKeyDown => down.Count > 0 || touched;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        /// <summary>
        /// Down for the next frame, released after it.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Hold(key);
            tapped.Add(key);
        }

        public static void Touch() => touched = true;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touched = false;
            foreach (var key in tapped) Release(key);
            tapped.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            up.Clear();
        }
    }
}
