/*
 * Serializable packet that holds only an event name.
 */
using UnityEngine;

namespace MelvoLor{
	[System.Serializable]
	public class IxderoNetClient_To_NetServer_EventCall
	{
		public string event_name;

	}

}
