/*
 * Serializable request with sequence and acknowledgement numbers, event name and time token.
 */
using System;
using UnityEngine;

namespace MelvoLor{
	[Serializable]
	public class Missing_Udp_PacketRequest
	{
		public float SeqNo;
		public float AckNo;
		public string event_name = "";
		public string TimeToken = "";

	}

}
