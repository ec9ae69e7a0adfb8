// Stand-in for the Unity engine's legacy Network.player (own code, written from the game's calls): this
// machine's address is the loopback address.
namespace UnityEngine
{
    public struct NetworkPlayer
    {
        public string ipAddress { get { return "127.0.0.1"; } }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }
}
