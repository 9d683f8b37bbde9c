/*
 * Authenticates the UDP channel through a single-instance component. When Dratelin_Net first
 * reports a connection, Set_Default_Values arms the retry state and subscribes to TCP messages.
 * Each physics step, Auto_Connect_Game_Client adds elapsed time, and every reconnectDelay seconds
 * it sends an Auth_Client_UDP request over UDP carrying the login's private ID. It stops after
 * reconnectTimeoutTotal attempts by setting isConnectionTimeOut. A UDP_Authentication_Success
 * message over TCP marks the channel as authenticated and stops further requests.
 */
using UnityEngine;
using MelvoLor.Utility;
namespace MelvoLor{
	[DisallowMultipleComponent]
	public class Dratelin_Net_Udp_Authenticator : MonoBehaviour
	{
		public static Dratelin_Net_Udp_Authenticator _Script;
		[Tooltip("User Connection Udp Authentication Status...Please log in to finish Network Authentication process!")]
		[ReadOnly_Utility]public bool isUDP_Auth;
		[Tooltip("User Login Status")]
		[ReadOnly_Utility]public bool isUserLoggedInComplete;
		[Header ("Connection Settings")]
		[ReadOnly_Utility]public bool isConnectionTimeOut;
		[ReadOnly_Utility] public float reconnectDelay;
		[SerializeField] [ReadOnly_Utility] float timeToNextReconnectionDelay;
		[SerializeField] [ReadOnly_Utility] int reconnectTimeoutTotal;
		[SerializeField] [ReadOnly_Utility] int reconnectTrials;
		void OnEnable()
		{
			if(_Script == null){
			_Script = this;
			}else{
				this.enabled =false;
			}
		}

		/// <summary>
		/// With a 5-second delay and 3 trials, requests go out at about 5, 10 and 15 seconds, and
		/// the timeout is set at about 20 seconds.
		/// </summary>
		public void Set_Default_Values(){
			isUserLoggedInComplete = true;
			reconnectDelay = 5.0f;
			timeToNextReconnectionDelay = 0;
			reconnectTimeoutTotal = 3;
			reconnectTrials = 0;

			Subscribe();
		}

		void FixedUpdate()
		{
			Auto_Connect_Game_Client();
		}

		public void Subscribe(){
			Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += TCP_Listener;
		}
		public void PRINT(string string_inputValue){
			print(string_inputValue);
		}
		public void Auto_Connect_Game_Client()
		{
			// Attempts run only after Set_Default_Values and before a timeout or a success, which
			// clears isUserLoggedInComplete.
			if(isConnectionTimeOut == false && isUserLoggedInComplete == true && LoginClient._Script.DeviceUser_PrivateID != null){
				if (timeToNextReconnectionDelay >= this.reconnectDelay)
				{
					if (reconnectTrials < reconnectTimeoutTotal)
					{
						if (LoginClient._Script != null && LoginClient._Script.DeviceUser_PrivateID != string.Empty)
						if (Dratelin_Net._Script != null && isUDP_Auth == false)
						{
							DratelinNet_Udp_Authentication_RequestTemplate Request_PacketTemplate = new DratelinNet_Udp_Authentication_RequestTemplate();
							Request_PacketTemplate.event_name = "Auth_Client_UDP";
							Request_PacketTemplate._id = LoginClient._Script.DeviceUser_PrivateID;
							Dratelin_Net._Script.udpComponent.Send(Request_PacketTemplate);
							print("Udp Auth request Send");
						}
						// A trial is counted even when no request was sent, for example when the
						// private ID is empty.
						reconnectTrials = reconnectTrials + 1;
					}
					else if (reconnectTrials >= reconnectTimeoutTotal)
					{
						isConnectionTimeOut = true;
					}
					timeToNextReconnectionDelay = 0;
				}
				else
					timeToNextReconnectionDelay = timeToNextReconnectionDelay + Time.deltaTime;
			}
		}

		void TCP_Listener(string event_name, DratelinNetEvent_TCP tcp_e)
		{
			switch (event_name)
			{
				// Clearing isUserLoggedInComplete stops Auto_Connect_Game_Client from sending
				// further requests.
				case "UDP_Authentication_Success":
					LoginClient._Script.loginErrorAlert.text = "Udp AuthSuccess ---> Connection Complete!!!";
					isUDP_Auth = true;
					isUserLoggedInComplete = false;
					break;
				case "UDP_Authentication_Error":
					Debug.LogError("Udp Auth Failed==>" + tcp_e.callbackMsg);
					break;
			}
		}
		void OnApplicationQuit()
		{
			Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= TCP_Listener;
		}
	}
}
