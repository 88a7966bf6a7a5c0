// Stand-in for the Standard Assets' CrossPlatformInputManager: named virtual axes and buttons that hold the values the on-screen controls give them.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Holds named virtual axes and buttons in two static dictionaries: the Set calls fill them,
    /// making an entry the first time a name is used, and the Get calls read them, giving 0 or
    /// false for a name never set. Unlike the Standard Assets manager, it never falls back to
    /// Unity's Input for hardware axes and buttons.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, VirtualAxis> s_axes = new Dictionary<string, VirtualAxis>();
        private static readonly Dictionary<string, VirtualButton> s_buttons = new Dictionary<string, VirtualButton>();

        // A later registration under the same name replaces the earlier one (the control was made again).
        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            // The Standard Assets manager instead logs an error for a name that is already
            // registered and keeps the first axis.
            s_axes[axis.name] = axis;
        }

        public static void RegisterVirtualButton(VirtualButton button)
        {
            s_buttons[button.name] = button;
        }

        public static float GetAxis(string name)
        {
            VirtualAxis axis;
            return s_axes.TryGetValue(name, out axis) ? axis.GetValue : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            GetOrAddAxis(name).Update(value);
        }

        public static bool GetButton(string name)
        {
            VirtualButton button;
            return s_buttons.TryGetValue(name, out button) && button.GetButton;
        }

        public static bool GetButtonDown(string name)
        {
            VirtualButton button;
            return s_buttons.TryGetValue(name, out button) && button.GetButtonDown;
        }

        public static bool GetButtonUp(string name)
        {
            VirtualButton button;
            return s_buttons.TryGetValue(name, out button) && button.GetButtonUp;
        }

        public static void SetButtonDown(string name)
        {
            GetOrAddButton(name).Pressed();
        }

        public static void SetButtonUp(string name)
        {
            GetOrAddButton(name).Released();
        }

        private static VirtualAxis GetOrAddAxis(string name)
        {
            VirtualAxis axis;
            if (!s_axes.TryGetValue(name, out axis))
            {
                axis = new VirtualAxis(name);
                RegisterVirtualAxis(axis);
            }
            return axis;
        }

        private static VirtualButton GetOrAddButton(string name)
        {
            VirtualButton button;
            if (!s_buttons.TryGetValue(name, out button))
            {
                button = new VirtualButton(name);
                RegisterVirtualButton(button);
            }
            return button;
        }

        public class VirtualAxis
        {
            private float m_Value;

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public string name { get; private set; }

            public float GetValue
            {
                get { return m_Value; }
            }

            public void Update(float value)
            {
                m_Value = value;
            }
        }

        // Down and Up are seen during the one frame after the frame in which they happened,
        // so every reader in that frame sees them once, whatever order the scripts run in.
        public class VirtualButton
        {
            private int m_PressedFrame = -5;
            private int m_ReleasedFrame = -5;
            private bool m_Pressed;

            public VirtualButton(string name)
            {
                this.name = name;
            }

            public string name { get; private set; }

            public void Pressed()
            {
                if (m_Pressed)
                {
                    return;
                }
                m_Pressed = true;
                m_PressedFrame = Time.frameCount;
            }

            public void Released()
            {
                if (!m_Pressed)
                {
                    return;
                }
                m_Pressed = false;
                m_ReleasedFrame = Time.frameCount;
            }

            public bool GetButton
            {
                get { return m_Pressed; }
            }

            public bool GetButtonDown
            {
                get { return m_PressedFrame == Time.frameCount - 1; }
            }

            public bool GetButtonUp
            {
                get { return m_ReleasedFrame == Time.frameCount - 1; }
            }
        }
    }
}
