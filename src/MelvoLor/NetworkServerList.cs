/*
 * Serializable settings that only hold inspector values and have no logic. There are four
 * server-selection flags and four server entries, each pairing a local WebSocket URL with a remote
 * one. Regions holds a default port and one address field per region. Regions left without an
 * initializer start as null.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace MelvoLor{
	[System.Serializable]
	public class NetworkServerList
	{ 
		[ReadOnly_Utility]public bool useServer1;
		[ReadOnly_Utility]public bool useServer2;
		[ReadOnly_Utility]public bool useServer3;
		[ReadOnly_Utility]public bool useServer4;
		public Regions REGIONAL_Address_And_Port;
		public server1 Server_1;
		public server2 Server_2;
		public server3 Server_3;
		public server4 Server_4;

	}

	[System.Serializable]
	public class server1
	{
		/// <summary>
		/// The query asks a socket.io server for Engine.IO protocol version 4 over the websocket
		/// transport.
		/// </summary>
		[ReadOnly_Utility]public string LocalPort = "ws://127.0.0.1:35514/socket.io/?EIO=4&transport=websocket";
		[ReadOnly_Utility]public string ServerPort = "ws://game-server.example:35714/socket.io/?EIO=4&transport=websocket";
	}
	[System.Serializable]
	public class server2
	{
		[ReadOnly_Utility]public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
		[ReadOnly_Utility]public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";

	}
	[System.Serializable]
	public class server3
	{
		[ReadOnly_Utility]public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
		[ReadOnly_Utility]public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";

	}
	[System.Serializable]
	public class server4
	{
		[ReadOnly_Utility]public string LocalPort = "ws://127.0.0.1:/socket.io/?EIO=4&transport=websocket";
		[ReadOnly_Utility]public string ServerPort = "ws://game-server.example:/socket.io/?EIO=4&transport=websocket";

	}
	[System.Serializable]
	public class Regions
	{ 
		public string localAddress = "127.0.0.1";
		/// <summary>
		/// A single port shared by every regional address.
		/// </summary>
		public int Default_Port = 34044;
		public string NewYork = "203.0.113.10";
		public string SanFrancisco;
		public string Singapore;
		public string London;
		public string Frankfurt;
		public string Toronto;
		public string Amsterdam = "203.0.113.11";
		public string Bangalore;

	 }
}
