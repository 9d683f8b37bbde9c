/*
 * UDP client component. Connect, which is subscribed to the TCP component's OnOpen, starts a
 * thread that opens a UdpClient to Dratelin_Net's address and port. That thread sets isStreaming
 * and then loops on a blocking Receive. Each datagram is parsed as JSON into a
 * DratelinNetEvent_UDP and queued under this instance's ID. This class does not deliver events
 * itself: Dratelin_Net's loop dequeues them and passes them to Emit_Recieved_Udp_Packet. Send
 * works only while streaming.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MelvoLor.Utility;
namespace MelvoLor
{
	public class Dratelin_Net_UDP : MonoBehaviour {

        /// <summary>
        /// This instance's ID. It keys the queue that Dratelin_Net reads.
        /// </summary>
        public int prefabID { get; set; }
        /// <summary>
        /// Dratelin_Net reads this to decide Connected. It is also the receive loop's condition,
        /// and errors or quitting clear it.
        /// </summary>
        [ReadOnly_Utility]public bool isStreaming;
		public event Action<string,DratelinNetEvent_UDP> OnMelvoLorMessageReceived;
		public Dictionary<int, Queue<DratelinNetEvent_UDP>> NetworkEvent_Pool_Dictionary = new Dictionary<int, Queue<DratelinNetEvent_UDP>>();/** Key is the ID OF the Object that Requested Network Data Pyload*/
		private string InComingPacketData = string.Empty;
        private UdpClient udp;
        void Start(){
            prefabID = GetInstanceID();
            lock (NetworkEvent_Pool_Dictionary)
            if(!NetworkEvent_Pool_Dictionary.ContainsKey(prefabID))
					NetworkEvent_Pool_Dictionary.Add(prefabID, new Queue<DratelinNetEvent_UDP>());
        } 

        /// <summary>
        /// Nothing happens if no Dratelin_Net instance exists. Otherwise the blocking receive loop
        /// runs on a new thread.
        /// </summary>
        public void Connect(){
            if(Dratelin_Net._Script != null){
                new Thread(()=>{
                        Run_Connection_Thread(Dratelin_Net._Script.ipAddress, Dratelin_Net._Script.port);
                }).Start();
            }
        }


		private async void Run_Connection_Thread(string Address, int port)
        {
            lock (Thread.CurrentThread)
			{
			}
                try
                {
                    udp = new UdpClient(Address, port);
                    // Address must be a numeric IP here, since IPAddress.Parse does not resolve
                    // host names.
                    IPAddress ipAddr = IPAddress.Parse(Address);
                    IPEndPoint ipEndPoint = new IPEndPoint(ipAddr, port);

                    udp.Connect(ipEndPoint); // Establish the remote endpoint for the socket.
                    isStreaming = true;
                    // Receive overwrites this with the address of each datagram's sender.
                    IPEndPoint endPoint = new IPEndPoint(ipEndPoint.Address, ipEndPoint.Port);

                    while (isStreaming == true)
                    {
                        // Blocks until a datagram arrives, or until the socket is closed, which
                        // throws SocketException.
                        byte[] answer = udp.Receive(ref endPoint);
                        InComingPacketData = Encoding.UTF8.GetString(answer);

                        // Empty datagrams are skipped.
                        if (InComingPacketData != string.Empty)
                        {
							DratelinNetEvent_UDP Received_DratelinNetEvent = new DratelinNetEvent_UDP();

							JSONObject jsObjectUDP = new JSONObject(InComingPacketData);

							if (jsObjectUDP["event_name"] != null)
							{
								if (jsObjectUDP["event_name"].str == "hack_detected")
								{
									if (jsObjectUDP["Warning"].str != null)
										Debug.LogError(jsObjectUDP["Warning"].str);

									Application.Quit();
								}
								Received_DratelinNetEvent.event_name = jsObjectUDP["event_name"].str;
							}

							if (jsObjectUDP["data_type"] != null)
								Received_DratelinNetEvent.data_type = jsObjectUDP["data_type"].str;

							if (jsObjectUDP["Error"] != null)
								Received_DratelinNetEvent.callbackMsg = jsObjectUDP["Error"].str;


							// When a datagram has both Error and result, result wins because it is
							// assigned last.
							if (jsObjectUDP["result"] != null)
								Received_DratelinNetEvent.callbackMsg = jsObjectUDP["result"].str;



							Received_DratelinNetEvent.RawData = InComingPacketData;

							// Unlike the TCP side, a missing queue is created here, so datagrams
							// are kept even if Start has not run.
							lock (NetworkEvent_Pool_Dictionary)
							if (NetworkEvent_Pool_Dictionary.ContainsKey(prefabID))
								NetworkEvent_Pool_Dictionary[prefabID].Enqueue(Received_DratelinNetEvent);
							else{
								NetworkEvent_Pool_Dictionary.Add(prefabID, new Queue<DratelinNetEvent_UDP>());
								NetworkEvent_Pool_Dictionary[prefabID].Enqueue(Received_DratelinNetEvent);
							}
                        }
                    }

                    // Reached only when isStreaming turns false between datagrams.
                    udp.Close();
                    udp.Dispose();
					await Task.Delay(1);
                    return;
                }
                catch (SocketException)
				{
					if (Address == string.Empty || port == 0)
					{
						

						Debug.LogError("UDP CONNECTION FAILED ==> REASON - Missing ADDRESS OR PORT");
						return;
					}
					// OnApplicationQuit clears isStreaming before closing the socket, so a close
					// on quit is not logged as a host disconnect.
					if (isStreaming == true)
							Debug.LogError("UDP HOST DISCONNECTED");
                    isStreaming = false;
                }finally
				{
                    isStreaming = false;
                    udp?.Close();
                }
		}

		/// <summary>
		/// Fire-and-forget: callers are not told whether sending worked, because errors are only
		/// logged.
		/// </summary>
		public async void Send(object obj)
		{
			if(!isStreaming){
				Debug.Log($" Message Not Sent ==> Unrealiable Host is Not Avialable to receive message due to failed connection handshake");
				return;
			}

			try{
				byte[] outGoingMsg = Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj));
				await udp.SendAsync(outGoingMsg,outGoingMsg.Length);
			}catch(System.Exception e)
			{
				Debug.LogError(e);
			}
		}
        /// <summary>
        /// Called from Dratelin_Net's delivery loop, so subscribers run on the thread that loop
        /// resumes on.
        /// </summary>
        public void Emit_Recieved_Udp_Packet(string event_name, DratelinNetEvent_UDP e){
            if(OnMelvoLorMessageReceived != null)
                OnMelvoLorMessageReceived(event_name, e);
        }
		void OnApplicationQuit()
		{
			isStreaming = false;
			// Closing the socket makes the blocked Receive throw, which ends the receive thread.
			udp?.Close();
		}
	}

}
