// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUILayout, GUIStyle): nothing is drawn; GUIRecord keeps what would be, and presses buttons by their text.
using System.Collections.Generic;

namespace UnityEngine
{
    // The stand-in's own record (not Unity API), for the player and the tests: what the latest frame's GUI pass drew,
    // one "[Button] text" or "[Label] text" an item, and a button to press, by its text, in the next frame's pass.
    public static class GUIRecord
    {
        private static int s_Frame = -1;
        private static List<string> s_Items = new List<string>();
        private static string s_Press;
        private static int s_PressFrame;

        static GUIRecord()
        {
            EngineHost.Resetting += () =>
            {
                s_Frame = -1;
                s_Press = null;
            };
        }

        public static IList<string> Drawn
        {
            get { return s_Frame == Time.frameCount ? s_Items.AsReadOnly() : new List<string>().AsReadOnly(); }
        }

        public static void Press(string text)
        {
            s_Press = text;
            s_PressFrame = Time.frameCount + 1;
        }

        internal static void Add(string kind, string text)
        {
            if (s_Frame != Time.frameCount)
            {
                s_Items = new List<string>();
                s_Frame = Time.frameCount;
            }
            s_Items.Add("[" + kind + "] " + text);
        }

        internal static bool Button(string text)
        {
            Add("Button", text);
            bool hit = s_Press == text && s_PressFrame == Time.frameCount;
            if (hit)
            {
                s_Press = null;
            }
            return hit;
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
            normal = new GUIStyleState();
        }

        public GUIStyleState normal { get; set; }
        public int fontSize { get; set; }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;

        internal GUILayoutOption(string kind, float value)
        {
            m_Kind = kind;
            m_Value = value;
        }
    }

    public class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // The rect is ignored: unlike Unity, where a click inside it returns true, true comes
            // only from a GUIRecord.Press made the frame before.
            return GUIRecord.Button(text);
        }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption("Width", width);
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption("Height", height);
        }

        /// <summary>
        /// The layout calls lay nothing out and ignore their options and style arguments.
        /// </summary>
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUIRecord.Add("Label", text);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUIRecord.Add("Label", text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUIRecord.Button(text);
        }
    }
}
