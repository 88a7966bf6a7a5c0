// Stand-in for UnityEngine's Input (keys, mouse, axes, touches) fed by the player program through plain setters; Down/Up states last one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys are defined, with the same numbers Unity gives them; Unity's KeyCode has
    /// many more, and Mouse1 and Mouse2 exist here only as the casts made by GetMouseButton.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        G = 103,
        J = 106,
        K = 107,
        L = 108,
        N = 110,
        P = 112,
        R = 114,
        S = 115,
        W = 119,
        Z = 122,
        Home = 278,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F5 = 286,
        Mouse0 = 323
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public Vector2 rawPosition { get; set; }

        public Vector2 deltaPosition { get; set; }

        public float deltaTime { get; set; }

        public int tapCount { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_PressedSince = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_ReleasedSince = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static readonly HashSet<string> s_Buttons = new HashSet<string>();
        private static readonly HashSet<string> s_ButtonsPressedSince = new HashSet<string>();
        private static readonly HashSet<string> s_ButtonsReleasedSince = new HashSet<string>();
        private static List<Touch> s_Touches = new List<Touch>();
        private static bool s_TouchesFresh;

        // ---- the player program's side ----

        // Presses or releases a key (mouse buttons are KeyCode.Mouse0..2).
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                if (s_Held.Add(key))
                {
                    s_PressedSince.Add(key);
                }
            }
            else if (s_Held.Remove(key))
            {
                s_ReleasedSince.Add(key);
            }
        }

        public static void SetAxis(string axisName, float value)
        {
            s_Axes[axisName] = Mathf.Clamp(value, -1f, 1f);
        }

        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed)
            {
                if (s_Buttons.Add(buttonName))
                {
                    s_ButtonsPressedSince.Add(buttonName);
                }
            }
            else if (s_Buttons.Remove(buttonName))
            {
                s_ButtonsReleasedSince.Add(buttonName);
            }
        }

        // Replaces the touches seen from the next frame on; Began/Moved turn Stationary and Ended/Canceled go away after one frame.
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = new List<Touch>(touches ?? new Touch[0]);
            s_TouchesFresh = true;
        }

        internal static void BeginFrame()
        {
            s_Down = new HashSet<KeyCode>(s_PressedSince);
            s_Up = new HashSet<KeyCode>(s_ReleasedSince);
            s_PressedSince.Clear();
            s_ReleasedSince.Clear();
            s_ButtonsPressedSince.Clear();
            s_ButtonsReleasedSince.Clear();
            if (s_TouchesFresh)
            {
                s_TouchesFresh = false;
                return;
            }
            List<Touch> aged = new List<Touch>();
            foreach (Touch t in s_Touches)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch n = t;
                n.phase = TouchPhase.Stationary;
                n.deltaPosition = Vector2.zero;
                aged.Add(n);
            }
            s_Touches = aged;
        }

        internal static void ResetState()
        {
            s_Held.Clear();
            s_PressedSince.Clear();
            s_ReleasedSince.Clear();
            s_Down = new HashSet<KeyCode>();
            s_Up = new HashSet<KeyCode>();
            s_Axes.Clear();
            s_Buttons.Clear();
            s_ButtonsPressedSince.Clear();
            s_ButtonsReleasedSince.Clear();
            s_Touches = new List<Touch>();
            s_TouchesFresh = false;
        }

        // ---- the game's side (Unity API) ----

        public static Vector3 mousePosition
        {
            // Always zero in this stub, unlike Unity, which gives the pointer's current position
            // in pixels.
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Count)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return s_Touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return s_Up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }
    }
}
