/*
 * Serializable record with no logic of its own: three queues of input sequence renderers, one for
 * each acknowledgement stage, plus resend counters and an acknowledgement flag.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelvoLor{
	[System.Serializable]
	public class DratelinNet_Frame
	{
		/// <summary>
		/// Renderers waiting to be sent for this frame.
		/// </summary>
		public Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer> Frame_Input_Sequence_Renderers = new Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer>();
		public Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer> Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement = new Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer>();
		public Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer> Acknowledged_Input_Sequence_Renderers = new Queue<IxvaVo.Dratelin_Net_Input_Sequence_Renderer>();
		/// <summary>
		/// Both counters start at zero and nothing in this class changes them.
		/// </summary>
		public int Default_Resent_Amount = 0;
		public int Total_Resent = 0;
		public bool isAcknowledge = false;
	}
}
