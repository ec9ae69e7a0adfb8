/*
 * Logs the Steam persona name at start, but only when SteamManager is initialized.
 */
using UnityEngine;

public class SteamScript : MonoBehaviour {

	void Start () 
	{
		if (SteamManager.Initialized) {
			string name = Steamworks.SteamFriends.GetPersonaName();
			Debug.Log(name);
		}
	}
	

}
