/*
 * Packet that the UDP authenticator serializes: the user's private ID and the event name.
 */
using UnityEngine;
namespace MelvoLor{
	[SerializeField]
	public class DratelinNet_Udp_Authentication_RequestTemplate
	{
		public string _id;
		public string event_name;
	}
}
