/*
 * Declares a class that has no members.
 */
using UnityEngine;

namespace MelvoLor{
	public class Dratelin_Net_LLAPI_Packets
	{ 
		
	}
}
