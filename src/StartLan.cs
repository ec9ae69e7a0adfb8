/*
 * Drives the LAN multiplayer menu through TNet. Start fills the address box with the last joined
 * address and opens UDP on a random port. LaunchHost starts a local server, and three seconds
 * later DrawServerList shows the first server the lobby knows. The join paths call
 * TNManager.Connect and set mJoinOnConnect; OnNetworkConnect joins channel 1 only while that flag
 * is set, then clears it. TestConnect and Connect only report status in txtAlertMulti.
 */
using UnityEngine;
using TNet;


/// <summary>
/// This script simply makes starting a LAN (local area) game easier.
/// </summary>

public class StartLan : MonoBehaviour
{
	public GameObject txtAlertMulti;
	public tk2dUITextInput multiClientIPInput;
	/// <summary>
	/// The TNServer port to start.
	/// </summary>

	public int serverTcpPort = 5127;

	
	float mAlpha = 0f;

	public GameObject Channel;
	
	public  tk2dTextMesh channelTXT;



	TNet.ServerList.Entry ent;
	/// <summary>
	/// As a field initializer, this reads GlobalData.MultiLastJoin when the component is created,
	/// not when Start runs.
	/// </summary>
	string mAddress = GlobalData.MultiLastJoin;
	string mMessage = string.Empty;
	bool mJoinOnConnect = false;

	/// <summary>
	/// Cache some initial values.
	/// </summary>

	void Start ()
	{

		multiClientIPInput.Text = mAddress;
		




		if (Application.isPlaying)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep; // never sleep
			// The port falls between 10000 and 49999, because the integer overload excludes its
			// upper bound.
			TNManager.StartUDP(Random.Range(10000, 50000));
		}	
	}

	void Update()
	{

	}

	void LaunchHost()
	{
		// Any running instance is stopped before a new one starts on the same TCP port.
		TNServerInstance.Stop();

		int localPort = UnityEngine.Random.Range(10000, 40000);
		
		TNUdpLobbyClient lobby = GetComponent<TNUdpLobbyClient>();
		// Without a TNUdpLobbyClient on this object, the remote lobby port is 0.
		int remotePort = (lobby != null) ? lobby.remotePort : 0;

		TNServerInstance.Start(serverTcpPort, localPort, "server.dat", remotePort);


		txtAlertMulti.SetActive( true );
		txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Server started";
		txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.green;
		txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();


		// The three-second delay gives the new server time to appear in the known server list.
		Invoke("DrawServerList", 3f);
	}


	void AutoJoin ()
	{
		string client_ip = Network.player.ipAddress;
		
		TNManager.Connect(client_ip);
		
		txtAlertMulti.SetActive( true );
		txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Connecting...";
		txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.green;
		txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();

		// The join request is sent once the connection is up. The channel must match the one
		// used in the other join paths.
		mJoinOnConnect = true;
	}

	void LaunchJoin ()
	{

		string client_ip = multiClientIPInput.Text;
		// The address is stored before connecting, so the typed address is remembered even if the
		// connection fails.
		GlobalData.MultiLastJoin = client_ip;

		TNManager.Connect(client_ip);

		txtAlertMulti.SetActive( true );
		txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Connecting...";
		txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.green;
		txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();


		mJoinOnConnect = true;
	}

	void TestConnect()
	{
		
		if (!TNManager.isConnected) 
		{

			txtAlertMulti.SetActive( true );
			txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Cannot connect...";
			txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.red;
			txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();
		} 
		else if (GlobalData.DUNGEON_MODE == 4) // as client
		{
			txtAlertMulti.SetActive( true );
			txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Loading Lobby.";
			txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.green;
			txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();

			
			TNManager.JoinChannel(1, "Example Chat");
		}
		
	}


	void Connect()
	{
	
		if (TNManager.isConnected) 
		{
			txtAlertMulti.SetActive( true );
			txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Connecting...";
			txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.green;
			txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();
			Debug.Log("ok");
		}

		if (!TNManager.isConnected) 
		{
			txtAlertMulti.SetActive( true );
			txtAlertMulti.GetComponent<tk2dTextMesh>().text = "Cannot connect...";
			txtAlertMulti.GetComponent<tk2dTextMesh>().color = Color.red;
			txtAlertMulti.GetComponent<tk2dTextMesh>().Commit();

		} 
		
		

	}




	void ConnectClient()
	{

		TNManager.Connect(Network.player.ipAddress);
		
		if (TNManager.isConnected)
		{
			Debug.Log("ok");
		}

		// A join on connect is requested only in client mode 4, and any other mode clears a
		// pending join.
		mJoinOnConnect = (GlobalData.DUNGEON_MODE == 4);

	}


	
	void OnNetworkConnect (bool success, string message)
	{
		if (success && mJoinOnConnect) TNManager.JoinChannel(1, "Example Chat");
		// The flag is cleared on both success and failure, so a later connection joins only if a
		// join path sets it again.
		mJoinOnConnect = false;
	}

	void DrawServerList()
	{



		Channel.SetActive(true);
		
		
		TNet.List<TNet.ServerList.Entry> servers = TNLobbyClient.knownServers.list;
		
		
		if (servers.size > 0)
		{
			
			// When the list is empty, ent keeps its earlier entry, and it stays null if no server
			// was ever found.
			ent = servers[0];
		}

		if (ent != null)
		{
			channelTXT.text = string.Empty + ent.externalAddress;
			channelTXT.Commit();
		}

	}
	
	void GoChannel()
	{
		// This relies on DrawServerList having already stored an entry in ent.
		TNManager.Connect(ent.externalAddress, ent.internalAddress);
		mJoinOnConnect = true;
		
	}







}
