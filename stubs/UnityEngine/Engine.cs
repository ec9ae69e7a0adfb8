// Stand-in for the Unity engine's player loop, Time and Debug: the stand-in-only Engine class runs the frames (own code).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>The engine's part that the console player and the tests drive: frames, output, data folder.</summary>
    public static class Engine
    {
        internal const int Seed = 12345;

        /// <summary>Virtual seconds per frame (at timeScale 1).</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Raised once per frame after Update, Invoke and coroutines, with Time valid (tweens advance on it).</summary>
        public static event Action Tick;

        /// <summary>Where Debug.Log, print and OpenURL write their lines.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>The data folder: PlayerPrefs file and save files; Application.persistentDataPath returns it.</summary>
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");

        /// <summary>Where web requests go (the player's --server option).</summary>
        public static string ServerUrl = "http://127.0.0.1:8080";

        /// <summary>Set by the player: builds the named scene's objects and returns the scene's name (or null if unknown).</summary>
        public static Func<string, string> SceneLoader;

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            Time.frames++;
            Time.deltaTime = Time.Step * Time.timeScale;
            Time.clock += Time.deltaTime;
            Scene.StartPending();
            Scene.Broadcast("Update");
            Invokes.Run();
            Coroutines.Run();
            Action tick = Tick;
            if (tick != null)
            {
                try { tick(); } catch (Exception e) { Report(e); }
            }
            Scene.Broadcast("LateUpdate");
            GUI.BeginFrame();
            Scene.Broadcast("OnGUI");
            Input.EndFrame();
            Scene.ProcessDestroys();
            Application.LoadPending();
        }

        /// <summary>Clears every object, timer, input and scene state for a new session.</summary>
        public static void Reset()
        {
            Scene.Reset();
            Coroutines.Reset();
            Invokes.Reset();
            Input.Reset();
            Time.Reset();
            Random.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            GUI.Reset();
        }

        /// <summary>The live objects of the scene, in creation order.</summary>
        public static List<GameObject> Objects() { return Scene.Live(); }

        /// <summary>A blank placeholder object (a scene object or missing art): it carries any component asked of it.</summary>
        public static GameObject Placeholder(string name)
        {
            GameObject g = new GameObject(name);
            g.placeholder = true;
            return g;
        }

        internal static void Report(Exception e)
        {
            Output.WriteLine("Exception: " + e);
        }
    }

    public static class Time
    {
        internal const float Step = Engine.FrameTime;
        internal const double Epsilon = 1e-6;
        internal static double clock;
        internal static int frames;
        static float scale = 1f;

        internal static void Reset() { clock = 0; frames = 0; scale = 1f; deltaTime = 0f; }

        public static float time { get { return (float)clock; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value; } }
        public static int frameCount { get { return frames; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Output.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Output.WriteLine("Error: " + message); }
    }
}
