// Stand-in for TNet's TNServerInstance (own code, written from the game's calls): a game server in this
// process. It listens on TCP 127.0.0.1:<tcp port>, lets clients join channels ("JOIN <id>" is answered
// "JOINED <id>"), and announces itself to the LAN lobby on 127.0.0.1:<lobby port> from its UDP port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

public static class TNServerInstance
{
	static TcpListener listener;
	static UdpClient udp;
	static int tcpPort, lobbyPort;
	static readonly List<TcpClient> clients = new List<TcpClient>();
	static readonly Dictionary<int, List<TcpClient>> channels = new Dictionary<int, List<TcpClient>>();

	// fileName is where the server keeps its saved channel data; no channel data is saved here.
	public static bool Start(int tcpPort, int udpPort, string fileName, int lanBroadcastPort)
	{
		Stop();
		try
		{
			listener = new TcpListener(IPAddress.Loopback, tcpPort);
			listener.Start();
			udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
		}
		catch (SocketException e)
		{
			Debug.LogError("Server not started: " + e.Message);
			Stop();
			return false;
		}
		TNServerInstance.tcpPort = tcpPort;
		lobbyPort = lanBroadcastPort;
		Announce("ADD");
		TcpListener l = listener;
		Task.Run(() => Accept(l));
		return true;
	}

	public static void Stop()
	{
		if (listener == null) return;
		Announce("REMOVE");
		listener.Stop();
		listener = null;
		if (udp != null) udp.Close();
		udp = null;
		lock (clients)
		{
			foreach (TcpClient c in clients) c.Close();
			clients.Clear();
			channels.Clear();
		}
	}

	static void Announce(string what)
	{
		if (lobbyPort <= 0 || udp == null) return;
		byte[] data = Encoding.UTF8.GetBytes(what + " " + tcpPort);
		udp.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, lobbyPort));
	}

	static async Task Accept(TcpListener from)
	{
		while (true)
		{
			TcpClient client;
			try { client = await from.AcceptTcpClientAsync(); }
			catch (Exception) { return; }   // stopped
			lock (clients) clients.Add(client);
			_ = Task.Run(() => Serve(client));
		}
	}

	static void Serve(TcpClient client)
	{
		try
		{
			StreamReader reader = new StreamReader(client.GetStream());
			StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] words = line.Split(' ');
				int id;
				if (words.Length == 2 && words[0] == "JOIN" && int.TryParse(words[1], out id))
				{
					lock (clients)
					{
						if (!channels.ContainsKey(id)) channels[id] = new List<TcpClient>();
						channels[id].Add(client);
					}
					writer.WriteLine("JOINED " + id);
				}
				else writer.WriteLine("ERROR " + line);
			}
		}
		catch (Exception) { }   // the client or the server closed the connection
		lock (clients)
		{
			clients.Remove(client);
			foreach (List<TcpClient> members in channels.Values) members.Remove(client);
		}
		client.Close();
	}
}
