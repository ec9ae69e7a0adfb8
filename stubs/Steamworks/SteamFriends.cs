// Stand-in for Steamworks.NET's SteamFriends (own code, written from the game's calls): the persona
// name is the local user's name.
using System;

namespace Steamworks
{
	public static class SteamFriends
	{
		public static string GetPersonaName() { return Environment.UserName; }
	}
}
