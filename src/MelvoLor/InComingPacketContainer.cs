/*
 * Receive-side packet state: expected frame number, a missing-packet flag with its id, and a queue
 * of received acknowledgements.
 */
using System.Collections.Generic;

namespace MelvoLor {
    [UnityEngine.SerializeField]
    public struct InComingPacketContainer {
        public float expectedFrameNo;
        public bool IsIncomingPacketMissing;
        public float MissingPacket_ID_Number;
        public Queue<DratelinNetEvent_UDP> received_Ack;
    }
    
}
