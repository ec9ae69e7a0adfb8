// Stand-in for the Unity engine's immediate-mode GUI (IMGUI): fields the player can fill and buttons it can click (own code, written from the game's calls).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle window = new GUIStyle();
    }

    /// <summary>
    /// A field is named by the label drawn just before it (the player's "type Email x@y.z").
    /// A button is pressed by a click inside it (GUI coordinates: top-left origin, inside the open area).
    /// </summary>
    public static class GUI
    {
        static GUISkin skinValue;
        static readonly GUISkin defaultSkin = new GUISkin { name = "Default" };
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static List<string> drawn = new List<string>();
        static string lastLabel = "";
        internal static readonly Stack<Vector2> areas = new Stack<Vector2>();

        public static GUISkin skin { get { return skinValue ?? defaultSkin; } set { skinValue = value; } }
        public static Color contentColor = Color.white;

        internal static void Reset()
        {
            skinValue = null;
            contentColor = Color.white;
            typed.Clear();
            drawn.Clear();
            areas.Clear();
        }

        internal static void BeginFrame()
        {
            drawn = new List<string>();
            lastLabel = "";
            areas.Clear();
        }

        /// <summary>Stand-in only: the controls drawn in the last frame, one line each (the player's show prints them).</summary>
        public static List<string> Controls { get { return drawn; } }

        /// <summary>Stand-in only (the player's type command): false if no field with that label was drawn.
        /// A label may have spaces ("type Retype Password abcd"): the longest label that starts the line wins.</summary>
        public static bool Fill(string field, string text)
        {
            string line = field + " " + text, label = null;
            foreach (string c in Controls)
            {
                if (!c.StartsWith("Field ", StringComparison.Ordinal)) continue;
                string l = c.Substring(6, c.IndexOf(" = \"", StringComparison.Ordinal) - 6);
                if ((line.StartsWith(l + " ", StringComparison.Ordinal) || line == l) && (label == null || l.Length > label.Length)) label = l;
            }
            if (label == null) return false;
            typed[label] = line.Length > label.Length ? line.Substring(label.Length + 1) : "";
            return true;
        }

        static Vector2 Offset { get { return areas.Count > 0 ? areas.Peek() : new Vector2(0, 0); } }

        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
            drawn.Add("Label \"" + text + "\"");
        }

        public static string TextField(Rect position, string text, int maxLength) { return Field(text, maxLength, null); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Field(password, maxLength, maskChar); }

        static string Field(string text, int maxLength, char? mask)
        {
            string name = lastLabel;
            string value;
            if (typed.TryGetValue(name, out value))
            {
                typed.Remove(name);
                text = value.Length > maxLength ? value.Substring(0, maxLength) : value;
            }
            drawn.Add("Field " + name + " = \"" + (mask.HasValue ? new string(mask.Value, text.Length) : text) + "\"");
            return text;
        }

        public static bool Button(Rect position, string text)
        {
            Vector2 o = Offset;
            float cx = o.x + position.x + position.width / 2, cy = o.y + position.y + position.height / 2;
            drawn.Add(string.Format(CultureInfo.InvariantCulture, "Button \"{0}\" (click {1:0} {2:0})", text, cx, Screen.height - cy));
            if (!Input.GetMouseButtonDown(0)) return false;
            Vector3 m = Input.mousePosition;
            return position.Contains(new Vector2(m.x - o.x, Screen.height - m.y - o.y));
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
            Vector2 o = GUI.areas.Count > 0 ? GUI.areas.Peek() : new Vector2(0, 0);
            GUI.areas.Push(new Vector2(o.x + screenRect.x, o.y + screenRect.y));
        }

        public static void EndArea() { if (GUI.areas.Count > 0) GUI.areas.Pop(); }
    }
}
