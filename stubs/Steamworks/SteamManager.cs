// Stand-in for the Steamworks.NET sample's SteamManager (own code, written from the game's calls):
// Steam is taken as up.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	public static bool Initialized { get { return true; } }
}
