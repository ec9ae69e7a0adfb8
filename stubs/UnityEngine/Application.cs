// Stand-in for the Unity engine's Application, RuntimePlatform, Screen, SleepTimeout and Cursor (own code, written from the game's calls).
namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, WindowsWebPlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        static string pendingScene;
        static string sceneName = "";

        internal static void Reset() { pendingScene = null; sceneName = ""; }

        /// <summary>Loads the scene at the end of the frame, as the engine does; the player's scene loader builds it.</summary>
        public static void LoadLevel(string name) { pendingScene = name; }

        public static string loadedLevelName { get { return sceneName; } }

        internal static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            Scene.Unload();
            sceneName = name;
            if (Engine.SceneLoader != null) sceneName = Engine.SceneLoader(name) ?? name;
        }

        public static void OpenURL(string url) { Engine.Output.WriteLine("OpenURL " + url); }

        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string dataPath { get { return Engine.DataPath; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
    }

    public static class Screen
    {
        public static int width { get { return 1366; } }
        public static int height { get { return 768; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Cursor
    {
        public static bool visible { get; set; }
    }
}
