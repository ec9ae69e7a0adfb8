// Stand-in for the Unity engine's Input, fed by the console player (own code, written from the game's calls).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static readonly HashSet<string> releaseAtEnd = new HashSet<string>();
        static Vector3 mouse;

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); releaseAtEnd.Clear();
            mouse = Vector3.zero;
        }

        // Buttons and keys share one name space; a button and its usual key or mouse button are the same input.
        static string Canon(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            switch (n)
            {
                case "escape": return "cancel";
                case "mouse 0": case "mouse0": return "fire1";
                case "mouse 1": case "mouse1": return "fire2";
                case "mouse 2": case "mouse2": return "fire3";
                case "return": case "enter": return "submit";
            }
            return n;
        }

        /// <summary>Stand-in only (the player's key/click): the input is down for this frame and released at its end.</summary>
        public static void Press(string name)
        {
            string n = Canon(name);
            held.Add(n);
            down.Add(n);
            releaseAtEnd.Add(n);
        }

        /// <summary>Stand-in only (the player's mouse command): screen pixels, origin bottom-left.</summary>
        public static void MoveMouse(float x, float y) { mouse = new Vector3(x, y, 0); }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (string n in releaseAtEnd) { held.Remove(n); up.Add(n); }
            releaseAtEnd.Clear();
        }

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetButton(string name) { return held.Contains(Canon(name)); }
        public static bool GetButtonDown(string name) { return down.Contains(Canon(name)); }
        public static bool GetButtonUp(string name) { return up.Contains(Canon(name)); }
        public static bool GetKey(string name) { return GetButton(name); }
        public static bool GetMouseButton(int button) { return GetButton("mouse " + button); }
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse " + button); }
        public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse " + button); }

        // Mouse ScrollWheel: the inputs "ScrollUp"/"ScrollDown"; Horizontal and Vertical: the arrow buttons.
        public static float GetAxis(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "mouse scrollwheel": return (GetButton("scrollup") ? 0.1f : 0f) - (GetButton("scrolldown") ? 0.1f : 0f);
                case "horizontal": return (GetButton("right") ? 1f : 0f) - (GetButton("left") ? 1f : 0f);
                case "vertical": return (GetButton("up") ? 1f : 0f) - (GetButton("down") ? 1f : 0f);
            }
            return 0f;
        }
    }
}
