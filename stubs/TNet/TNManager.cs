// Stand-in for TNet's TNManager (own code, written from the game's calls): the game's connection to a
// server over TCP on 127.0.0.1. Connecting is asynchronous: from the next frame on, the result goes to
// every script's OnNetworkConnect(bool success, string message). A channel join needs the connection;
// when the server confirms it, the channel's level is loaded.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;

public static class TNManager
{
	const int DefaultPort = 5127;

	static UdpClient udp;
	static TcpClient client;
	static Task<TcpClient> connecting;
	static bool connected;

	static TNManager() { Engine.Tick += Frame; }

	public static bool isConnected { get { return connected; } }

	// The client's own UDP port on 127.0.0.1.
	public static bool StartUDP(int udpPort)
	{
		if (udp != null) udp.Close();
		udp = null;
		try { udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort)); }
		catch (SocketException) { return false; }
		return true;
	}

	// "address" or "address:port"; the second address is tried when the first cannot be reached.
	public static void Connect(string address) { Connect(address, null); }

	public static void Connect(string externalAddress, string internalAddress)
	{
		Disconnect();
		connecting = Task.Run(async () =>
		{
			try { return await ConnectTo(externalAddress); }
			catch (Exception) when (internalAddress != null) { return await ConnectTo(internalAddress); }
		});
	}

	static async Task<TcpClient> ConnectTo(string address)
	{
		string host = address.Trim();
		int port;
		int colon = host.LastIndexOf(':');
		if (colon > 0 && int.TryParse(host.Substring(colon + 1), out port)) host = host.Substring(0, colon);
		else port = DefaultPort;
		IPAddress ip = IPAddress.Parse(host);
		if (!IPAddress.IsLoopback(ip)) throw new InvalidOperationException("connections go to 127.0.0.1 only");
		TcpClient c = new TcpClient(AddressFamily.InterNetwork);
		try { await c.ConnectAsync(ip, port); }
		catch (Exception) { c.Close(); throw; }
		return c;
	}

	public static void JoinChannel(int channelID, string levelName)
	{
		if (!connected)
		{
			Debug.LogWarning("JoinChannel " + channelID + ": not connected");
			return;
		}
		SendJoin(channelID, levelName);
	}

	static void Disconnect()
	{
		if (client != null) client.Close();
		client = null;
		connecting = null;
		connected = false;
	}

	// Once a frame: the connect's outcome, a closed connection.
	static void Frame()
	{
		if (connecting != null)
		{
			try { connecting.Wait(TimeSpan.FromSeconds(5)); } catch (AggregateException) { }
			client = connecting.IsCompletedSuccessfully ? connecting.Result : null;
			connected = client != null;
			connecting = null;
			if (!connected)
			{
				Debug.Log("Unable to connect");
				Disconnect();
			}
			Broadcast(connected, connected ? string.Empty : "Unable to connect");
		}
		else if (connected && client.Client.Poll(0, SelectMode.SelectRead) && client.Client.Available == 0)
		{
			Debug.Log("Disconnected");
			Disconnect();
		}
	}

	static void Broadcast(bool success, string message)
	{
		foreach (GameObject g in Engine.Objects())
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = b.GetType().GetMethod("OnNetworkConnect", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(b, new object[] { success, message });
			}
	}

	static void SendJoin(int id, string levelName)
	{
		try
		{
			NetworkStream stream = client.GetStream();
			stream.ReadTimeout = 5000;
			new StreamWriter(stream) { AutoFlush = true }.WriteLine("JOIN " + id);
			string reply = new StreamReader(stream).ReadLine();
			if (reply != "JOINED " + id) throw new IOException("join refused: " + reply);
		}
		catch (Exception e)
		{
			Debug.Log("JoinChannel " + id + " failed: " + e.Message);
			Disconnect();
			return;
		}
		Application.LoadLevel(levelName);
	}
}
