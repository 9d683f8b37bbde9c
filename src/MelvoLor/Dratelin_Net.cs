/*
 * Coordinates the client's two channels as a single-instance component. Start subscribes the UDP
 * component's Connect to the TCP component's OnOpen, so the UDP socket opens only after the TCP
 * socket exists. FixedUpdate treats the client as connected only once the TCP side has accepted
 * the connection and UDP is streaming. On that change it raises OnDratelinNet_Connected, once per
 * component lifetime. The first time, it also starts a loop that hands queued UDP events to
 * listeners, one per tickRate milliseconds, and it arms the UDP authenticator.
 */
using System;
using System.Threading.Tasks;
using IxvaVo;
using UnityEngine;
using UnityEngine.SceneManagement;
using MelvoLor.Utility;
namespace MelvoLor{
    [RequireComponent(typeof(Dratelin_Net_TCP))]
    [RequireComponent(typeof(Dratelin_Net_UDP))]
    [DisallowMultipleComponent]
    public class Dratelin_Net : MonoBehaviour
	{
		/// <summary>
		/// Set to the first instance that is enabled; any later instance disables itself in
		/// OnEnable.
		/// </summary>
		public static Dratelin_Net _Script;

        [Space(25)]
		[Tooltip("Connection Host IPAddress")]
		public string ipAddress = string.Empty;
		[Tooltip("Connection Host PORT")]
		public int port;
		[Tooltip("This is For Checking if Udp Packets are in the UDP packets array, so that it can be destributed")]
		[ReadOnly_Utility]public int tickRate = 16;
		[Tooltip("User ID is required for Auto_Auth_UDP")]
		[SerializeField]bool AutoConnect;

        [SerializeField]bool useLocalIp;

        [Header ("Connectivity")]
        [Space (5)]
        [ReadOnly_Utility]public bool Connected;
        /// <summary>
        /// Makes sure OnDratelinNet_Connected is raised only once, even if Connected drops and
        /// comes back later.
        /// </summary>
        bool isOnConnectionOpen_Announced = false;
        public Task BroadCast_Incoming_Network_Packets;
        void OnEnable(){
            if(_Script == null){
                _Script = this;
            }else{
                this.enabled = false;
            }
        }

        public event Action OnDratelinNet_Connected;

		public Dratelin_Net_UDP udpComponent { get; set; }
		public Dratelin_Net_TCP tcpComponent { get; set; }


		/// <summary>
		/// Components are fetched here, so any call that uses them before Start runs finds them
		/// null. The OnOpen subscription makes UDP's Connect run on the TCP connection thread just
		/// after the TCP client is created.
		/// </summary>
		void Start(){
            udpComponent = GetComponent<Dratelin_Net_UDP>();
            tcpComponent = GetComponent<Dratelin_Net_TCP>();


            tcpComponent.OnOpen += udpComponent.Connect;

            if(AutoConnect)
                Connect_On_Start();
		}

        void FixedUpdate()
		{
			// Both flags are set on worker threads: isStreaming once the UDP socket connects, and
			// connected once the server's Open_Accepted message arrives.
			if(udpComponent.isStreaming == true && tcpComponent.connected == true){
				if(Connected == false){
					Connected = true;
					Initialize_TCP_UDP_Components_Connection_Success_Variables();
					// The loop is started only while this field is still null, so later
					// reconnections do not start a second loop.
					if(BroadCast_Incoming_Network_Packets == null){
						BroadCast_Incoming_Network_Packets = setInterval_For_Broadcasting_Packets_Locally();
						// Needs Dratelin_Net_Udp_Authenticator._Script to exist by now; this
						// starts the timed UDP authentication attempts.
						Dratelin_Net_Udp_Authenticator._Script.Set_Default_Values();
					}
				}

			}else{
				Connected = false;
			}
		}

		/// <summary>
		/// Return triggers Play when that button is showing and Enter is enabled, and Login
		/// otherwise, but only while no GameWorld exists.
		/// </summary>
		void Update(){
			if(GameWorld._Script == null && Input.GetKeyDown(KeyCode.Return)){
                if(LoginClient._Script.ON_Keyboard_EnterButton_Clicked && LoginClient._Script.PlayButton_.activeInHierarchy)
                    LoginClient._Script.Play();
                else
                    LoginClient._Script.OnClick_Login();
			}
		}

		/// <summary>
		/// useLocalIp overrides the configured address with the loopback address before the check.
		/// An empty address or port 0 disables this component instead of connecting.
		/// </summary>
		public void Connect_On_Start(){
            if(useLocalIp)
                ipAddress = "127.0.0.1";

			if(ipAddress == string.Empty || port == 0){
				Debug.LogError("ADD the IPADDRESS OR PORT");
				enabled = false;
				return;
			}

			tcpComponent.RequestConnection();
		}

        void Initialize_TCP_UDP_Components_Connection_Success_Variables(){
			if(isOnConnectionOpen_Announced == false && OnDratelinNet_Connected != null){
					OnDratelinNet_Connected();
					isOnConnectionOpen_Announced = true;
				}

		}

		/// <summary>
		/// Every emitted packet goes over TCP.
		/// </summary>
		public void Emit(object packetClass){
			tcpComponent.Send(packetClass);
		}
        /// <summary>
        /// Each pass holds the lock on the UDP pool, which the UDP receive thread also takes, then
        /// dequeues one event and raises it through the UDP component. The method is started from
        /// FixedUpdate, so each await resumes through Unity's synchronization context on the main
        /// thread. The loop ends once Connected becomes false.
        /// </summary>
        public async Task setInterval_For_Broadcasting_Packets_Locally(){
            while(Connected)
            {
                try{
                    lock (udpComponent.NetworkEvent_Pool_Dictionary)
                    if(udpComponent.NetworkEvent_Pool_Dictionary.ContainsKey(udpComponent.prefabID) && udpComponent.NetworkEvent_Pool_Dictionary[udpComponent.prefabID].Count > 0)
                    {
						DratelinNetEvent_UDP currentNetworkEvent = udpComponent.NetworkEvent_Pool_Dictionary[udpComponent.prefabID].Dequeue();
						udpComponent.Emit_Recieved_Udp_Packet(currentNetworkEvent.event_name, currentNetworkEvent);
                    }
                }catch(Exception e){
                    Debug.LogError(e.Message);
                    await Task.Yield();
                }
                await Task.Delay(tickRate);
                
            }
            await Task.Yield();
        }
        void OnApplicationQuit()
		{
            tcpComponent.OnOpen -= udpComponent.Connect;
		}
    }
}
