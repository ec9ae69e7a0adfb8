// Stand-in for the Unity engine's UI texts and input fields, and the sub-namespaces the scripts import (own code, written from the game's calls).
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>An input field keeps the text typed into it (the player's type command sets it).</summary>
    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

// Imported by the scripts but unused: a namespace reaches the game's build only through a type.
namespace UnityEngine.SceneManagement { static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { static class NamespaceMarker { } }
