// Stand-in for Unity 5's immediate-mode GUI (UnityEngine): GUI, GUILayout, GUILayoutOption, GUIStyle, GUIStyleState,
// GUISkin. Nothing is drawn. Each OnGUI pass records its controls in draw order (IMGUIState), so the console player
// can list them, click buttons and toggles by text, and type into text fields by number.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    // Hooks the core calls around each frame's OnGUI calls, and the player's requests.
    internal static class IMGUIState
    {
        static readonly List<string> current = new List<string>();
        static List<string> last = new List<string>();
        static readonly Stack<string> groups = new Stack<string>();

        // The pending request: a Click (text) or a Type (number + text), served by the next pass.
        static string clickText;
        static int typeNumber;
        static string typeText;

        public static IReadOnlyList<string> LastPass { get { return last; } }
        public static bool LastRequestHit { get; private set; }

        static bool Pending { get { return clickText != null || typeNumber > 0; } }

        public static void BeginPass()
        {
            current.Clear();
            groups.Clear();
            GUI.enabled = true;
            GUI.color = Color.white;
            GUI.backgroundColor = Color.white;
        }

        public static void EndPass()
        {
            if (groups.Count > 0) Debug.Log("GUI Error: " + groups.Count + " layout group(s) begun but not ended in OnGUI");
            last = new List<string>(current);
            if (Pending) { LastRequestHit = false; clickText = null; typeNumber = 0; typeText = null; }
        }

        public static void Click(string text) { clickText = Normalize(text); typeNumber = 0; typeText = null; LastRequestHit = false; }

        public static void Type(int n, string text) { typeNumber = n; typeText = text ?? ""; clickText = null; LastRequestHit = false; }

        // Records a control; returns its number.
        static int Record(string kind, string text, string extra = null)
        {
            string line = "#" + (current.Count + 1) + " " + kind + (extra == null ? "" : " " + extra) + " \"" + Escape(text) + "\"";
            if (!GUI.enabled) line += " (disabled)";
            current.Add(line);
            return current.Count;
        }

        internal static void Label(string kind, string text) { Record(kind, text); }

        internal static bool Button(string text)
        {
            Record("Button", text);
            return TakeClick(text);
        }

        internal static bool Toggle(bool value, string text)
        {
            Record("Toggle", text, value ? "[x]" : "[ ]");
            return TakeClick(text) ? !value : value;
        }

        internal static string TextField(string text)
        {
            int n = Record("TextField", text);
            if (typeNumber != n) return text;
            string typed = typeText;
            LastRequestHit = GUI.enabled;
            typeNumber = 0; typeText = null;
            return GUI.enabled ? typed : text;
        }

        // The first control with the requested text takes the click; a disabled one does not react.
        static bool TakeClick(string text)
        {
            if (clickText == null || Normalize(text) != clickText) return false;
            clickText = null;
            LastRequestHit = GUI.enabled;
            return GUI.enabled;
        }

        internal static void BeginGroup(string kind) { groups.Push(kind); }

        internal static void EndGroup(string kind)
        {
            if (groups.Count == 0 || groups.Peek() != kind) Debug.Log("GUI Error: End" + kind + " without a matching Begin" + kind);
            else groups.Pop();
        }

        static string Escape(string s) { return (s ?? "").Replace("\r", "").Replace("\n", "\\n"); }

        // "Investimentos \ne Emprestimos", "Investimentos\ne Emprestimos" and "Investimentos e Emprestimos" all match.
        static string Normalize(string s) { return Regex.Replace((s ?? "").Replace("\\n", "\n"), @"\s+", " ").Trim(); }
    }

    public class GUI
    {
        static GUISkin _skin = new GUISkin();

        public delegate void WindowFunction(int id);

        public static bool enabled { get; set; } = true;
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;

        // Setting null restores the default skin, as in Unity.
        public static GUISkin skin { get { return _skin; } set { _skin = value ?? new GUISkin(); } }

        public static void Label(Rect position, string text) { IMGUIState.Label("Label", text); }
        public static void Label(Rect position, string text, GUIStyle style) { IMGUIState.Label("Label", text); }

        public static void Box(Rect position, string text) { IMGUIState.Label("Box", text); }

        public static void DrawTexture(Rect position, Texture image)
        {
            IMGUIState.Label("Texture", image == null ? "null" : image.name);
        }

        public static bool Button(Rect position, string text) { return IMGUIState.Button(text); }
        public static bool Button(Rect position, string text, GUIStyle style) { return IMGUIState.Button(text); }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return IMGUIState.Toggle(value, text); }

        public static string TextField(Rect position, string text) { return IMGUIState.TextField(text); }
        public static string TextField(Rect position, string text, GUIStyle style) { return IMGUIState.TextField(text); }

        // The window's controls are recorded right after its title; the rect comes back unchanged (nothing drags it).
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            IMGUIState.Label("Window", text);
            IMGUIState.BeginGroup("Window");
            try { func(id); }
            finally { IMGUIState.EndGroup("Window"); }
            return clientRect;
        }

        // Returns the scroll position, kept within the content's range.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            IMGUIState.BeginGroup("ScrollView");
            return new Vector2(Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width)),
                               Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height)));
        }

        public static void EndScrollView() { IMGUIState.EndGroup("ScrollView"); }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;

        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }

        public static void BeginArea(Rect screenRect) { IMGUIState.BeginGroup("Area"); }
        public static void EndArea() { IMGUIState.EndGroup("Area"); }

        public static void BeginHorizontal(params GUILayoutOption[] options) { IMGUIState.BeginGroup("Horizontal"); }
        public static void EndHorizontal() { IMGUIState.EndGroup("Horizontal"); }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { IMGUIState.Label("Label", text); }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return IMGUIState.Button(text); }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return IMGUIState.TextField(text); }
    }

    public sealed class GUIStyleState
    {
        /// <summary>
        /// Internal here, while Unity's GUIStyleState has a public constructor.
        /// </summary>
        internal GUIStyleState() { }

        public Texture2D background { get; set; }
    }

    public sealed class GUIStyle
    {
        static GUIStyle _none;

        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; }
        public GUIStyleState onNormal { get; set; }

        /// <summary>
        /// Internal here, while Unity's parameterless GUIStyle constructor is public, so game code
        /// can only copy a style or use none.
        /// </summary>
        internal GUIStyle() { normal = new GUIStyleState(); onNormal = new GUIStyleState(); }

        public GUIStyle(GUIStyle other) : this()
        {
            if (other == null) return;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            normal.background = other.normal.background;
            onNormal.background = other.onNormal.background;
        }

        public static GUIStyle none { get { return _none ?? (_none = new GUIStyle()); } }
    }

    public sealed class GUISkin
    {
        public GUIStyle box { get; set; }
        public GUIStyle button { get; set; }
        public GUIStyle label { get; set; }
        public GUIStyle textField { get; set; }
        public GUIStyle window { get; set; }

        /// <summary>
        /// Each default style carries at most an alignment and empty states. Unity's built-in skin
        /// also gives its styles background textures, padding, margins and a font.
        /// </summary>
        internal GUISkin()
        {
            box = new GUIStyle { alignment = TextAnchor.UpperCenter };
            button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
            label = new GUIStyle();
            textField = new GUIStyle();
            window = new GUIStyle { alignment = TextAnchor.UpperCenter };
        }
    }
}
