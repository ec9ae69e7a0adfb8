// Stand-in for TNet's lobby clients (own code, written from the game's calls): TNUdpLobbyClient listens
// on a UDP port of 127.0.0.1 for servers that announce themselves (TNServerInstance.Start) and keeps
// them in TNLobbyClient.knownServers.
using System.Net;
using System.Net.Sockets;
using System.Text;
using TNet;
using UnityEngine;

public class TNLobbyClient : MonoBehaviour
{
	public static ServerList knownServers = new ServerList();
}

public class TNUdpLobbyClient : TNLobbyClient
{
	public int remotePort = 5129;

	// One lobby listens at a time in this process: a new one takes the port over.
	static UdpClient udp;

	void OnEnable()
	{
		OnDisable();
		knownServers.list.Clear();
		try { udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, remotePort)); }
		catch (SocketException e) { Debug.LogWarning("Lobby port " + remotePort + ": " + e.Message); }
	}

	// Announcements are "ADD <tcp port>" and "REMOVE <tcp port>" from the server's address.
	void Update()
	{
		while (udp != null && udp.Available > 0)
		{
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			string[] words = Encoding.UTF8.GetString(udp.Receive(ref from)).Split(' ');
			if (words.Length != 2) continue;
			string address = from.Address + ":" + words[1];
			if (words[0] == "ADD") knownServers.Add(address);
			else if (words[0] == "REMOVE") knownServers.Remove(address);
		}
	}

	void OnDisable()
	{
		if (udp != null) udp.Close();
		udp = null;
	}
}
