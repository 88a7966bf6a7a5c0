// Stand-in for UnityEngine's Input (keys, mouse, axes, touches) fed by the player program through plain setters; Down/Up states last one frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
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
        private static HashSet<string> s_ButtonsDown = new HashSet<string>();
        private static HashSet<string> s_ButtonsUp = new HashSet<string>();
        private static List<Touch> s_Touches = new List<Touch>();
        private static bool s_TouchesFresh;
        private static Vector3 s_MousePosition;
        private static Vector3 s_Acceleration;
        private static string s_InputString = "";
        private static string s_PendingInputString = "";

        // ---- the player program's side ----

        // Presses or releases a key (mouse buttons are KeyCode.Mouse0..2 or SetMouseButton).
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

        public static void SetMouseButton(int button, bool pressed)
        {
            SetKey(KeyCode.Mouse0 + button, pressed);
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_MousePosition = position;
        }

        // Moves the mouse, then presses or releases button 0 there.
        public static void SetMouse(Vector3 position, bool button0Pressed)
        {
            s_MousePosition = position;
            SetMouseButton(0, button0Pressed);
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

        public static void SetAcceleration(Vector3 value)
        {
            s_Acceleration = value;
        }

        // Characters typed since the last frame (Input.inputString).
        public static void AddInputString(string text)
        {
            s_PendingInputString += text;
        }

        internal static void BeginFrame()
        {
            s_Down = new HashSet<KeyCode>(s_PressedSince);
            s_Up = new HashSet<KeyCode>(s_ReleasedSince);
            s_PressedSince.Clear();
            s_ReleasedSince.Clear();
            s_ButtonsDown = new HashSet<string>(s_ButtonsPressedSince);
            s_ButtonsUp = new HashSet<string>(s_ButtonsReleasedSince);
            s_ButtonsPressedSince.Clear();
            s_ButtonsReleasedSince.Clear();
            s_InputString = s_PendingInputString;
            s_PendingInputString = "";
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
            s_ButtonsDown = new HashSet<string>();
            s_ButtonsUp = new HashSet<string>();
            s_Touches = new List<Touch>();
            s_TouchesFresh = false;
            s_MousePosition = Vector3.zero;
            s_Acceleration = Vector3.zero;
            s_InputString = "";
            s_PendingInputString = "";
        }

        // ---- the game's side (Unity API) ----

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool touchSupported
        {
            get { return true; }
        }

        public static bool mousePresent
        {
            get { return true; }
        }

        public static bool anyKey
        {
            get { return s_Held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return s_Down.Count > 0; }
        }

        public static string inputString
        {
            get { return s_InputString; }
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static Vector3 acceleration
        {
            get { return s_Acceleration; }
        }

        public static int touchCount
        {
            get { return s_Touches.Count; }
        }

        public static Touch[] touches
        {
            get { return s_Touches.ToArray(); }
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

        public static bool GetKey(string name)
        {
            return GetKey(KeyFromName(name));
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyFromName(name));
        }

        private static KeyCode KeyFromName(string name)
        {
            KeyCode k;
            if (name != null && name.Length == 1 && Enum.TryParse(name.ToUpperInvariant(), out k))
            {
                return k;
            }
            if (name == "space")
            {
                return KeyCode.Space;
            }
            if (name == "escape")
            {
                return KeyCode.Escape;
            }
            if (Enum.TryParse(name ?? "", true, out k))
            {
                return k;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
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

        public static float GetAxis(string axisName)
        {
            float v;
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static float GetAxisRaw(string axisName)
        {
            float v = GetAxis(axisName);
            return v > 0f ? 1f : v < 0f ? -1f : 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return s_Buttons.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return s_ButtonsDown.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return s_ButtonsUp.Contains(buttonName);
        }

        public static void ResetInputAxes()
        {
            s_Axes.Clear();
        }
    }
}
