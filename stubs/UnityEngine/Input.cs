// Stand-in for Unity's engine (not rebuilt): Input, reading touch/mouse/key state the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        static Touch[] cur = new Touch[0];
        static bool touchesSet;
        static bool hostMouse, mouseNow, mouseBefore;
        static Vector3 mousePos;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // host side
        public static void SetTouches(params Touch[] t) { cur = t ?? new Touch[0]; touchesSet = true; }
        public static void SetMouse(bool down, Vector3 position) { hostMouse = down; mousePos = position; }
        public static void PressKey(KeyCode k) { pressed.Add(k); }

        internal static void Clear()
        {
            cur = new Touch[0]; touchesSet = false; hostMouse = mouseNow = mouseBefore = false; mousePos = Vector3.zero;
            pressed.Clear(); down.Clear();
        }

        internal static void BeginFrame()
        {
            if (!touchesSet && cur.Length > 0)
            {
                var l = new List<Touch>();
                foreach (var t in cur)
                {
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                    var n = t; n.phase = TouchPhase.Stationary; n.deltaPosition = Vector2.zero; l.Add(n);
                }
                cur = l.ToArray();
            }
            touchesSet = false;
            mouseBefore = mouseNow; mouseNow = hostMouse;
            down.Clear(); down.UnionWith(pressed); pressed.Clear();
        }

        public static int touchCount { get { return cur.Length; } }
        public static Touch[] touches { get { return (Touch[])cur.Clone(); } }
        public static Vector3 mousePosition { get { return mousePos; } }
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseNow; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseNow && !mouseBefore; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseNow && mouseBefore; }
        /// <summary>
        /// True only for the frame after each PressKey call, whereas Unity's GetKey stays true
        /// while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
    }
}
