// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each call is recorded
// for the host to read, and the host's clicks, typing, sliding and toggling are answered in the
// next frame's OnGUI.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle(), label = new GUIStyle();
    }

    /// <summary>One thing drawn: kind, index among its kind for fields, sliders and toggles, caption or value, alpha.</summary>
    public sealed class GUIDrawn
    {
        public string kind;
        public int index = -1;
        public string text;
        public float alpha;
    }

    public static class GUI
    {
        static GUISkin defaultSkin, current;
        public static Matrix4x4 matrix;
        public static Color color;

        static List<GUIDrawn> drawing = new List<GUIDrawn>();
        /// <summary>What the GUI drew in the last frame, in order.</summary>
        public static List<GUIDrawn> lastFrame = new List<GUIDrawn>();
        static string click;
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static readonly Dictionary<int, float> slid = new Dictionary<int, float>();
        static readonly HashSet<int> flipped = new HashSet<int>();
        static int fields, sliders, toggles;

        static GUI() { Reset(); }

        public static GUISkin skin
        {
            get { return current ?? defaultSkin; }
            set { current = value; }
        }

        /// <summary>Clicks, in the next frame, the first button with this caption.</summary>
        public static void Click(string caption) { click = caption; }
        /// <summary>Types text into the Nth text field of the next frame.</summary>
        public static void Type(int n, string text) { typed[n] = text; }
        /// <summary>Sets the Nth slider of the next frame.</summary>
        public static void Slide(int n, float value) { slid[n] = value; }
        /// <summary>Flips the Nth toggle of the next frame.</summary>
        public static void Flip(int n) { flipped.Add(n); }

        internal static void Reset()
        {
            defaultSkin = new GUISkin();
            current = null;
            matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
            color = Color.white;
            lastFrame = new List<GUIDrawn>();
            click = null;
            typed.Clear(); slid.Clear(); flipped.Clear();
        }

        internal static void Begin()
        {
            drawing = new List<GUIDrawn>();
            fields = sliders = toggles = 0;
        }

        internal static void End()
        {
            if (click != null) Engine.Print("no button \"" + click + "\" was shown");
            click = null;
            typed.Clear(); slid.Clear(); flipped.Clear();
            lastFrame = drawing;
        }

        static void Record(string kind, int index, string text)
        {
            drawing.Add(new GUIDrawn { kind = kind, index = index, text = text, alpha = color.a });
        }

        public static void Label(Rect position, string text) { Record("label", -1, text); }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            Record("texture", -1, image == null ? "none" : image.name);
        }

        public static bool Button(Rect position, string text)
        {
            Record("button", -1, text);
            if (click != text) return false;
            click = null;
            return true;
        }

        public static string TextField(Rect position, string text)
        {
            int n = fields++;
            text = typed.ContainsKey(n) ? typed[n] : text;
            Record("field", n, text);
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            int n = sliders++;
            if (slid.ContainsKey(n)) value = Mathf.Clamp(slid[n], leftValue, rightValue);
            Record("slider", n, value.ToString(CultureInfo.InvariantCulture));
            return value;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            int n = toggles++;
            if (flipped.Contains(n)) value = !value;
            Record("toggle", n, value ? "on" : "off");
            return value;
        }
    }
}
