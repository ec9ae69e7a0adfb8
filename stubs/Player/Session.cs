// The console player's session: plays the engine's part (scenes, frames, input) for the game (own code).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// One run of the game: starts at Splash and takes the player's commands
    /// (load, send, key, mouse, click, type, wait, show, quit).
    /// </summary>
    public class Session
    {
        readonly string dataPath;
        readonly string serverUrl;
        readonly Capture output;
        readonly List<GameObject> roots = new List<GameObject>();

        public Session(string dataPath, string serverUrl = null, TextWriter output = null)
        {
            this.dataPath = Path.GetFullPath(dataPath);
            this.serverUrl = serverUrl;
            this.output = new Capture(output);
        }

        /// <summary>Everything the session has printed so far.</summary>
        public string Output { get { return output.Text; } }

        /// <summary>The current scene's name.</summary>
        public string Scene { get { return Application.loadedLevelName; } }

        /// <summary>A fresh engine and fresh game statics, then the Splash scene, as the engine starts.</summary>
        public void Start()
        {
            Engine.Reset();
            Engine.Output = output;
            Engine.DataPath = dataPath;
            if (serverUrl != null) Engine.ServerUrl = serverUrl;
            else StartOwnServer();   // without --server: the web server stand-in, in this process, on a free loopback port
            Engine.SceneLoader = LoadScene;
            ResetStatics(Assembly.Load("Game"));
            Application.LoadLevel("Splash");
            Engine.Frame();   // the scene loads at the end of this frame
            Engine.Frame();   // its scripts start
        }

        static Servers.WebServer ownServer;

        // A fresh one each session (its accounts and maps are kept in the data folder, so a later session knows them).
        static void StartOwnServer()
        {
            if (ownServer != null) ownServer.Dispose();
            ownServer = new Servers.WebServer();
            Engine.ServerUrl = ownServer.Url;
        }

        // Every static field of the game back to its default, then the type initializers run again
        // (called through a function pointer: reflection runs a type initializer only once).
        static unsafe void ResetStatics(Assembly game)
        {
            foreach (Type t in game.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
            }
        }

        public void RunScript(params string[] lines)
        {
            foreach (string line in lines)
                if (!Run(line)) return;
        }

        /// <summary>Runs one command line; false after quit.</summary>
        public bool Run(string commandLine)
        {
            string line = commandLine.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string command = parts[0].ToLowerInvariant();
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            string[] args = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            switch (command)
            {
                case "quit":
                    return false;
                case "load":
                    Application.LoadLevel(rest);
                    Engine.Frame();   // the scene loads at the end of this frame
                    Engine.Frame();   // its scripts start
                    break;
                case "send":
                    Send(args.Length > 0 ? args[0] : "", args.Length > 1 ? rest.Substring(rest.IndexOf(args[1], args[0].Length, StringComparison.Ordinal)) : null);
                    Engine.Frame();
                    break;
                case "key":
                    Input.Press(rest);
                    Engine.Frame();
                    Engine.Frame();
                    break;
                case "mouse":
                    Input.MoveMouse(Number(args, 0), Number(args, 1));
                    Engine.Frame();
                    break;
                case "click":   // the mouse moves a frame before the press, as a hand does
                    Input.MoveMouse(Number(args, 0), Number(args, 1));
                    Engine.Frame();
                    Input.Press("Fire1");
                    Engine.Frame();
                    Engine.Frame();
                    break;
                case "type":
                    Type(args.Length > 0 ? args[0] : "", args.Length > 1 ? rest.Substring(rest.IndexOf(args[1], args[0].Length, StringComparison.Ordinal)) : "");
                    Engine.Frame();
                    break;
                case "wait":
                    int frames = (int)Math.Ceiling(Number(args, 0) / Engine.FrameTime - 1e-6);
                    for (int i = 0; i < frames; i++) Engine.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    output.WriteLine("Unknown command: " + line);
                    break;
            }
            return true;
        }

        static float Number(string[] args, int i)
        {
            float f;
            return i < args.Length && float.TryParse(args[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        // ---- scenes ----

        string LoadScene(string requested)
        {
            roots.Clear();
            SceneDef def = Scenes.Find(requested);
            string name = def != null ? def.Name : requested;
            output.WriteLine("Scene: " + name);
            List<System.Type> scripts = new List<System.Type>();
            if (def != null)
                foreach (string s in def.Scripts)
                {
                    System.Type t = Assembly.Load("Game").GetType(s);
                    if (t != null) scripts.Add(t);
                    else output.WriteLine("Scene " + name + ": class " + s + " is not in the build");
                }
            if (scripts.Count == 0)
            {
                output.WriteLine("Scene " + name + " has no class in the sources: loaded empty");
                return name;
            }

            GameObject camera = Engine.Placeholder("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();
            foreach (string n in def.Lookups) Engine.Placeholder(n);

            // As a scene is deserialized: fields are set before Awake runs.
            GameObject root = Engine.Placeholder(def.Root);
            root.SetActive(false);
            foreach (System.Type t in scripts) root.AddComponent(t);
            foreach (Component c in root.GetComponents<Component>()) FillFields(c);
            root.SetActive(true);
            roots.Add(root);
            return name;
        }

        // Unset public fields of engine types get blank placeholders named after the field.
        static void FillFields(Component script)
        {
            if (!(script is MonoBehaviour)) return;
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = f.GetValue(script);
                System.Type ft = f.FieldType;
                if (ft.IsArray && value != null)
                {
                    Array array = (Array)value;
                    if (array.Rank != 1) continue;
                    // A hidden board layer (hundreds of cells) is the script's own, not scene objects.
                    if (array.Length > 64 && f.IsDefined(typeof(HideInInspector), false)) continue;
                    for (int i = 0; i < array.Length; i++)
                        if (IsUnset(array.GetValue(i)))
                        {
                            object made = Make(ft.GetElementType(), f.Name + "[" + i + "]");
                            if (made != null) array.SetValue(made, i);
                        }
                }
                else if (IsUnset(value))
                {
                    object made = Make(ft, f.Name);
                    if (made != null) f.SetValue(script, made);
                }
            }
        }

        static bool IsUnset(object value) { return value == null || value is UnityEngine.Object && (UnityEngine.Object)value == null; }

        // A field points at the scene's object of that name; a field of a game script's type or of Camera at the
        // scene's one of that type; any other field at a blank placeholder of its own, named after the field.
        const int ArrayLength = 4;

        static object Make(System.Type type, string name)
        {
            // An unset array of scene objects: ArrayLength entries (the most a board's callers index), each made as a field.
            if (type.IsArray && type.GetArrayRank() == 1 && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                Array array = Array.CreateInstance(type.GetElementType(), ArrayLength);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(type.GetElementType(), name + "[" + i + "]"), i);
                return array;
            }
            GameObject named = GameObject.Find(name);
            if (type == typeof(GameObject)) return named ?? Engine.Placeholder(name);
            if (type == typeof(Transform)) return (named ?? Engine.Placeholder(name)).transform;
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = name };   // missing art: a blank texture
            if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                Component own = named != null ? named.GetComponent(type) : null;
                if (own != null) return own;
                if (type.Assembly.GetName().Name == "Game" || type == typeof(Camera))
                    foreach (GameObject g in Engine.Objects())
                        foreach (Component c in g.GetComponents<Component>())
                            if (type.IsInstanceOfType(c)) return c;
                return Engine.Placeholder(name).GetComponent(type);
            }
            // Plain engine classes that a scene stores inline (GUIStyle ...) are never null there.
            if (type.IsClass && type.Namespace == "UnityEngine" && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(System.Type.EmptyTypes) != null)
                return Activator.CreateInstance(type);
            return null;
        }

        // ---- commands ----

        void Send(string method, string arg)
        {
            object value = null;
            if (arg != null)
            {
                int i;
                float f;
                if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) value = i;
                else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) value = f;
                else value = arg;
            }
            bool any = false;
            foreach (GameObject root in roots)
            {
                if (root == null) continue;
                foreach (MonoBehaviour m in root.GetComponents<MonoBehaviour>())
                    if (HasMethod(m.GetType(), method)) any = true;
                if (value == null) root.SendMessage(method, SendMessageOptions.DontRequireReceiver);
                else root.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            }
            // A button whose target is another object of the scene (the board's inventory panel).
            if (!any)
                foreach (GameObject g in Engine.Objects())
                    if (Array.Exists(g.GetComponents<MonoBehaviour>(), m => HasMethod(m.GetType(), method)))
                    {
                        any = true;
                        if (value == null) g.SendMessage(method, SendMessageOptions.DontRequireReceiver);
                        else g.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
                    }
            if (!any) output.WriteLine("No script of scene " + Scene + " has a method " + method);
        }

        static bool HasMethod(System.Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) return true;
            return false;
        }

        // An input field is a live object of that name with a component that has a writable string text/Text,
        // else an IMGUI field drawn after a label of that name.
        void Type(string field, string text)
        {
            foreach (GameObject g in Engine.Objects())
            {
                if (g.name != field) continue;
                foreach (Component c in g.GetComponents<Component>())
                    foreach (string member in new[] { "text", "Text" })
                    {
                        PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                        if (p != null && p.PropertyType == typeof(string) && p.CanWrite) { p.SetValue(c, text); return; }
                        FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
                        if (f != null && f.FieldType == typeof(string)) { f.SetValue(c, text); return; }
                    }
            }
            if (!GUI.Fill(field, text)) output.WriteLine("No input field " + field);
        }

        // The show convention: a component's public text/Text (string) and value/Value/IsOn (number or bool).
        static readonly string[] Shown = { "text", "Text", "value", "Value", "IsOn" };

        void Show()
        {
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "Scene {0} at {1:F2} s", Scene, Time.time));
            foreach (GameObject g in Engine.Objects())
                if (g.transform.parent == null) ShowObject(g, 0);
            foreach (string control in GUI.Controls) output.WriteLine("GUI " + control);
        }

        void ShowObject(GameObject g, int depth)
        {
            string indent = new string(' ', depth * 2);
            List<string> types = new List<string>();
            foreach (Component c in g.GetComponents<Component>())
                if (!(c is Transform)) types.Add(c.GetType().Name);
            output.WriteLine(indent + "- " + g.name + (g.activeSelf ? "" : " (inactive)") + (types.Count > 0 ? " [" + string.Join(", ", types) + "]" : ""));
            foreach (Component c in g.GetComponents<Component>())
                foreach (string member in Shown)
                {
                    PropertyInfo p = c.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
                    FieldInfo f = p == null ? c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public) : null;
                    if (p == null && f == null || p != null && !p.CanRead) continue;
                    object v = p != null ? p.GetValue(c) : f.GetValue(c);
                    if (v is string) output.WriteLine(indent + "    " + c.GetType().Name + "." + member + ": \"" + v + "\"");
                    else if (v is bool || v is int || v is float) output.WriteLine(indent + "    " + c.GetType().Name + "." + member + ": " + Convert.ToString(v, CultureInfo.InvariantCulture));
                }
            for (int i = 0; i < g.transform.childCount; i++) ShowObject(g.transform.GetChild(i).gameObject, depth + 1);
        }

        // Keeps everything written and passes it on to the given writer.
        sealed class Capture : TextWriter
        {
            readonly StringBuilder text = new StringBuilder();
            readonly TextWriter next;
            public Capture(TextWriter next) { this.next = next; }
            public override Encoding Encoding { get { return Encoding.UTF8; } }
            public string Text { get { return text.ToString(); } }
            public override void Write(char value)
            {
                text.Append(value);
                if (next != null) next.Write(value);
            }
            public override void Write(string value)
            {
                text.Append(value);
                if (next != null) next.Write(value);
            }
        }
    }
}
