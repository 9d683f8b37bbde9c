/*
 * Batches the local user's input samples into frames of four and sends each frame over UDP on a
 * fixed tick. Each frame carries a rolling ack number from 1 to 11, and sent frames are kept until
 * server snapshots acknowledge them. Set_Default_Values must run first: it builds the queues and
 * starts two polling loops that run while the user reference is set. One loop sends frames; the
 * other reads snapshots from Network_UDP_Packets_Recieved_Events, checks their frame order,
 * matches ack and sequence pairs against the oldest waiting input and hands them to GameWorld for
 * rendering. The emitter struct writes rounded transform values into the user's input cache.
 */
using MelvoLor;
using MelvoLor.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
namespace IxvaVo
{
    [System.Serializable]
    public struct DeviceUser_Network_Packets_Emitter
    {
        /// <summary>
        /// Both Add methods write through this reference, so Set_Default_Values must be called
        /// before either of them.
        /// </summary>
        GlobalUser thisGlobalUser;
        [Space(10)]
        [Header("Position Data")]
        [ReadOnly_Utility]
        public Vector3 _RoundedPosition;
        [ReadOnly_Utility]
        public Vector3 _RoundedRotation;
        [ReadOnly_Utility]
        public Vector3 cachePosition;

        [Header("Position Debugs")]
        [ReadOnly_Utility]
        public bool isIdling;
        [ReadOnly_Utility]
        public float idleTimer;
        [ReadOnly_Utility]
        public bool is_Device_User_Postion_Correction_Required;
        public void Set_Default_Values(GlobalUser globalUser)
        {
            thisGlobalUser = globalUser;
            thisGlobalUser.deviceUser_Network_Packets_Emitter = this;
        }
        public void Add_Current_Emittable_Transform_Position_Packet(Vector3 transformPositionVector)
        {
            // Rounds each axis to three decimals before caching: 1.23456 becomes Round(1234.56) =
            // 1235, then 1.235. It writes pos indices 0 to 2, so the cache's pos array needs at
            // least three elements.
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[0] = Mathf.Round(transformPositionVector.x * 1000.0f) / 1000.0f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[1] = Mathf.Round(transformPositionVector.y * 1000.0f) / 1000.0f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.pos[2] = Mathf.Round(transformPositionVector.z * 1000.0f) / 1000.0f;
        }
        public void Add_Current_Emittable_Transform_Rotation_Packet(Vector3 transformRotationVector)
        {
            // Uses the same three-decimal rounding as positions: 90.00049 becomes Round(90000.49)
            // = 90000, then 90. The rot array needs at least three elements.
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[0] = Mathf.Round(transformRotationVector.x * 1000.0f) / 1000.0f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[1] = Mathf.Round(transformRotationVector.y * 1000.0f) / 1000.0f;
            thisGlobalUser.device_User_KeyBoard_Mouse_Input.inputCache.rot[2] = Mathf.Round(transformRotationVector.z * 1000.0f) / 1000.0f;
        }
    }
    [System.Serializable]
    public class DratelinNet_GameClient_IO_Manager
    {
        /** Netwrok IO **/
        GlobalUser thisGlobalUser;
        /// <summary>
        /// connected tells whether the client plays online. isNetCodeFrameSynced becomes true when
        /// the snapshot loop adopts the first server frame number, and false when an unacknowledged
        /// input frame reaches its resend limit.
        /// </summary>
        bool connected, isNetCodeFrameSynced;
        /** Netwrok IO **/

        /** [Synchronous Game Loop] **/
        /** Client Play FPS Settings**/
        [ReadOnly_Utility]
        public NeverRageGameClient_FPS client_FPS; /* decide if you want the client to play on 30fps or 60 fps */
        [ReadOnly_Utility]
        public bool Pinging; /* is Pnging called **/
        [ReadOnly_Utility]
        public bool PONG; /* Network Server and Client Connected **/
                          /** Client FPS Packet Setting **/
        public int udp60FPSTICK_RATE; /* how fast the client sends packets to the network server based on 60fps */
        public int udp30FPSTICK_RATE; /* how fast the client sends packets to the network server based on 30fps */
        public int TickRate; /* Current update Rate online || offline **/
        public int udpPingCoolDown; /* Intervalled Time for packets being sent to nwtwork server based on Networked Server FPS Setting **/
        public float Required_Stabilized_Game_Unity_Update_FPS_Minimum_Value;
        public float UserDevice_Default_Screen_FPS;
        /** Snapshot Syncronous Interp Packet parsed From Network Server Latency and Game VFX **/
        [SerializeField]
        [ReadOnly_Utility]
        private float udpRTT;/* Rount Trip Time Ping-Pong udp Transport Layer Protocol*/
        public System.DateTime currentPingTime;/* used to get last ping time and recordee network server reponse **/
        public InComingPacketContainer inComing_UDP_PacketContainer;
        public int defaultSendRecieve_AckSize;
        [ReadOnly_Utility]
        public float coolDownBefore_IncomingPgkContainer_Reset;
        public Queue<DratelinNetEvent_UDP> Network_UDP_Packets_Recieved_Events;
        public Queue<Missing_Udp_PacketRequest> Incoming_Request_For_Missing_UDP_Packets;
        /** [Synchronous Game Loop] **/
        public float NetworkServerFrameNumber;

        /// <summary>
        /// Frames are filled by Emit_Unreliably_UserInput. The send loop only dequeues the head
        /// once it holds exactly four inputs.
        /// </summary>
        Queue<DratelinNet_Frame> DeviceUser_Input_Udp_Send_Queue;
        /// <summary>
        /// Sent frames wait here in send order. Only the head is counted against the resend limit
        /// and matched against server acks.
        /// </summary>
        Queue<DratelinNet_Frame> Input_Frames_Awaiting_Acknowledgment; ///=> datastructure that stores reliable UDP packets needing SND_AcK
        [ReadOnly_Utility]
        public int sendQueue_AckSequenceNumber; /*=> reliable-ack-tcp input mechanism for UDP COnnections && Dratelin GamePlay Tick */
        /// <summary>
        /// Sequence index of an input within its frame. It is reset to 0 per frame, so a four-input
        /// frame gets 0 to 3.
        /// </summary>
        float SeqNo;
        /// <summary>
        /// Number of inputs in the frame being sent, stamped on every packet as PkgSz.
        /// </summary>
        int PkgSize;
        public Task Handle_Incoming_NetWorkServer_Input_SnapShot;
        public Task Broadcast_NetWorkServer_SnapShots_Locally;
        public Task Handle_Device_User_System_Inputs;



        public bool Connected { get { return connected; } set { connected = value; } }
        public bool IsNetCodeFrameSynced { get { return isNetCodeFrameSynced; } set { isNetCodeFrameSynced = value; } }





        /** Internal Synchronous GameSim-Rendering Loop **/

        public void Set_Default_Values(bool isOnline, GlobalUser user)
        {
           
            Connected = isOnline;
            thisGlobalUser = user;
            /* write to render and send so we do not need to create task constantly */
       


            /** Snapshot Syncronous Interp Packet parsed From Network Server Latency and Game VFX **/
            Input_Frames_Awaiting_Acknowledgment = new Queue<DratelinNet_Frame>(11);
            // 11 serves three roles: the ack number ceiling, the resend limit copied into each
            // sent frame, and the point after which the expected server frame number wraps back to
            // 1.
            DeviceUser_Input_Udp_Send_Queue = new Queue<DratelinNet_Frame>();
            defaultSendRecieve_AckSize = 11;
            sendQueue_AckSequenceNumber = 0;/* value from 0 to 11=> positive increment serial sequence for udp reliability ack more later when game mechanics needed */
            inComing_UDP_PacketContainer = new InComingPacketContainer();
            inComing_UDP_PacketContainer.received_Ack = new Queue<DratelinNetEvent_UDP>();
            Network_UDP_Packets_Recieved_Events = new Queue<DratelinNetEvent_UDP>();
            Incoming_Request_For_Missing_UDP_Packets = new Queue<Missing_Udp_PacketRequest>();
            /** [Synchronous Game Loop] **/
            /** Client Play FPS Settings**/
            if (!Connected) { udp60FPSTICK_RATE = 4; } else { udp60FPSTICK_RATE = 8; }
            udp30FPSTICK_RATE = 16;
            udpPingCoolDown = 0;
            TickRate = 0;
            client_FPS = NeverRageGameClient_FPS.SixtyFPS;
            coolDownBefore_IncomingPgkContainer_Reset = 0;
            /** [Synchronous Game Loop] **/
            Handle_Incoming_NetWorkServer_Input_SnapShot = Set_Interval_Handle_SnapShot_Duplication_And_Order();
            Handle_Device_User_System_Inputs = Set_Interval_Handle_Device_User_System_Inputs_In_Dratelin_Net_Detached_Update_Frame();
        }
        private async Task Set_Interval_Handle_Device_User_System_Inputs_In_Dratelin_Net_Detached_Update_Frame()
        {
            try
            {
                // Hands control back so Set_Default_Values returns before this loop's first pass.
                await Task.Yield();
                while (thisGlobalUser != null) {
                    // Online, the input frame flag is raised on every 1 ms pass; offline, it is
                    // raised only on send ticks below.
                    if (Connected)
                    {
                        thisGlobalUser.device_User_KeyBoard_Mouse_Input.can_runDratelinNetFrame = true;
                    }
                    if (isTime_For_RRT_PING_PONG_FrameRate_TICK()) {
                        if (!Connected)
                        {
                            thisGlobalUser.device_User_KeyBoard_Mouse_Input.can_runDratelinNetFrame = true;
                        }
                        // A frame is sent only when the head holds exactly four inputs, so partly
                        // filled frames wait.
                        if (DeviceUser_Input_Udp_Send_Queue.Count > 0 && DeviceUser_Input_Udp_Send_Queue.Peek().Frame_Input_Sequence_Renderers.Count == 4)
                        {
                            // Ack numbers cycle from 1 to 11: starting from 0 the first send uses
                            // 1, and after 11 the next send goes back to 1.
                            if (sendQueue_AckSequenceNumber < defaultSendRecieve_AckSize)
                            {
                                sendQueue_AckSequenceNumber++;
                            }
                            else { sendQueue_AckSequenceNumber = 1; }
                            var Dratelin_Net_Frame_To_Send = DeviceUser_Input_Udp_Send_Queue.Dequeue();
                           // Awaited so frames go out one at a time in queue order.
                           await Set_Interval_TICK(Dratelin_Net_Frame_To_Send,sendQueue_AckSequenceNumber);
                        }}
                    await Task.Delay(1);
                }
            }catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

       /// <summary>
       /// Counts calls rather than time. With udp60FPSTICK_RATE at 8, the counter climbs from 0 to
       /// 8 over eight calls that return false, and the ninth call resets it and returns true: one
       /// tick per nine calls. Offline (4) that is one in five, and at 30 FPS (16) one in
       /// seventeen. Every call changes udpPingCoolDown, so calling it from elsewhere shifts the
       /// send schedule.
       /// </summary>
       public bool isTime_For_RRT_PING_PONG_FrameRate_TICK()
        {
            if (client_FPS == NeverRageGameClient_FPS.SixtyFPS)
            {
                if (udpPingCoolDown < udp60FPSTICK_RATE)
                {
                    udpPingCoolDown++;
                    return false;
                }
                else { udpPingCoolDown = 0; return true; }
            }
            else
            {
                if (udpPingCoolDown < udp30FPSTICK_RATE)
                {
                    udpPingCoolDown++;
                }
                else { udpPingCoolDown = 0; return true; }
            }

            return false;
        }
        private async Task Set_Interval_TICK(DratelinNet_Frame DeviceUser_Input_Update, int AckNo)
        {
            try
            {
                await Task.Yield();
                PkgSize = DeviceUser_Input_Update.Frame_Input_Sequence_Renderers.Count;
                // Each frame gets the resend limit, which
                // Check_Input_Delay_And_Resend_Input_If_Needed compares with Total_Resent.
                DeviceUser_Input_Update.Default_Resent_Amount = defaultSendRecieve_AckSize;
                SeqNo = 0;
                // Runs Count times, dequeuing each input. The frame's send queue ends empty, and
                // its inputs move to the awaiting-acknowledgement queue in the same order.
                for (int i = DeviceUser_Input_Update.Frame_Input_Sequence_Renderers.Count; i > 0; i--)
                {
                    Dratelin_Net_Input_Sequence_Renderer DeviceUserInput = DeviceUser_Input_Update.Frame_Input_Sequence_Renderers.Dequeue();
                    // The packet is taken from the prediction dictionary under GameWorld's device
                    // user public ID. A missing key throws, and the catch below logs it, ending
                    // this send.
                    DratelinNet_UDP_GlobalUserInput_Sequence_Packet DeviceUser_Predicted_Entities_Frame_State = DeviceUserInput.Predicted_Entities_Frame_State[GameWorld._Script.DeviceUser_PublicID];
                    DeviceUser_Predicted_Entities_Frame_State._id = thisGlobalUser._Entity.IdentityData.ID;
                    DeviceUser_Predicted_Entities_Frame_State.event_name = "GlobalUserInput";
                    DeviceUser_Predicted_Entities_Frame_State.data_type = "Client_Side_Data";
                    DeviceUser_Predicted_Entities_Frame_State.AckNo = AckNo;
                    DeviceUser_Predicted_Entities_Frame_State.SeqNo = SeqNo;
                    DeviceUser_Predicted_Entities_Frame_State.PkgSz = PkgSize;
                    // Copies ack and sequence onto the input itself so the snapshot loop can match
                    // server replies against it.
                    DeviceUserInput.SeqNo = DeviceUser_Predicted_Entities_Frame_State.SeqNo;
                    DeviceUserInput.AckNo = DeviceUser_Predicted_Entities_Frame_State.AckNo;
                    DeviceUser_Input_Update.Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Enqueue(DeviceUserInput);
                    // Offline, packets are still stamped and queued for acknowledgement but are
                    // not sent.
                    if (!GameWorld._Script.isOffline)
                    {
                        Dratelin_Net._Script.udpComponent.Send(DeviceUser_Predicted_Entities_Frame_State);
                    }
                    SeqNo++;
                }
                // Queued after all its inputs are stamped, so the snapshot loop only ever sees
                // complete frames here.
                Input_Frames_Awaiting_Acknowledgment.Enqueue(DeviceUser_Input_Update);
                Check_Input_Delay_And_Resend_Input_If_Needed();
                await Task.Delay(1);
            }
            catch (Exception ex)
            {
                Debug.Log(ex);
            }
        }
        /// <summary>
        /// Runs once per sent frame and looks only at the oldest waiting frame. It raises that
        /// frame's Total_Resent until it reaches Default_Resent_Amount (11). If eleven more sends
        /// pass without the head being acknowledged and removed, the client switches offline, drops
        /// device user status, clears frame sync and writes a disconnect message with the head
        /// input's ack number.
        /// </summary>
        void Check_Input_Delay_And_Resend_Input_If_Needed()
        {
            if (Input_Frames_Awaiting_Acknowledgment.Count > 0)
            {
                if (Input_Frames_Awaiting_Acknowledgment.Peek().Total_Resent < Input_Frames_Awaiting_Acknowledgment.Peek().Default_Resent_Amount)
                {
                    Input_Frames_Awaiting_Acknowledgment.Peek().Total_Resent++;
                }
                else
                {
                    if (!Input_Frames_Awaiting_Acknowledgment.Peek().isAcknowledge)
                    {
                        thisGlobalUser.isDeviceUser = false;
                        GameWorld._Script.isOffline = true;
                        IsNetCodeFrameSynced = false;
                        thisGlobalUser.Write(string.Format("Please Disconnect User: The AckNo:{0} Has been awaited and Resent{1} times",
                            Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Peek().AckNo,
                            Input_Frames_Awaiting_Acknowledgment.Peek().Total_Resent));
                    }
                }
            }
        }
        /// <summary>
        /// Polls received snapshots every 1 ms. A snapshot needs a non-empty NSFNo and an SS_Sz
        /// field, otherwise it is dropped without a log. In-order snapshots advance the expected
        /// frame number and either confirm the oldest sent input or are rendered as plain server
        /// state. Out-of-order ones mark a missing packet and are not rendered.
        /// </summary>
        public async Task Set_Interval_Handle_SnapShot_Duplication_And_Order()
        {

            try
            {
                if (thisGlobalUser == null)
                {
                    Debug.LogError("Global User is not referenced-for callbacks after data is handled");
                    return;
                }
                                while (thisGlobalUser != null) {
                    if (Network_UDP_Packets_Recieved_Events.Count > 0)
                    {
                        DratelinNetEvent_UDP Network_Server_Udp_SnapShot = Network_UDP_Packets_Recieved_Events.Dequeue();
                        if (Network_Server_Udp_SnapShot.data().HasField("NSFNo") && Network_Server_Udp_SnapShot.data()["NSFNo"].str != string.Empty && Network_Server_Udp_SnapShot.data().HasField("SS_Sz"))
                        {
                            NetworkServerFrameNumber = Network_Server_Udp_SnapShot.data()["NSFNo"].f;
                            // The first usable snapshot after start sets the expected frame
                            // number; for example, a first NSFNo of 7 makes 7 expected and marks
                            // the connection synced.
                            if (inComing_UDP_PacketContainer.expectedFrameNo == 0 && !IsNetCodeFrameSynced && !inComing_UDP_PacketContainer.IsIncomingPacketMissing)
                            {
                                inComing_UDP_PacketContainer.expectedFrameNo = NetworkServerFrameNumber;
                                IsNetCodeFrameSynced = true;
                                thisGlobalUser.Write("new udp snapshot received-gameworld-connection-sync");
                            }

                            if (IsNetCodeFrameSynced)
                            {
                                // Any frame number other than the expected one counts as out of
                                // order. expectedFrameNo does not advance, so later snapshots keep
                                // failing this check until one with the expected number arrives.
                                if (NetworkServerFrameNumber != inComing_UDP_PacketContainer.expectedFrameNo)
                                {
                                    if (inComing_UDP_PacketContainer.received_Ack.Count > 0)
                                    {
                                        bool Is_SnapShot_Duplicate = false;
                                        // A snapshot counts as a duplicate when its DIPFNo equals
                                        // that of a snapshot already accepted in the current
                                        // 11-frame window; the result is only logged.
                                        foreach (DratelinNetEvent_UDP recieved_Ack in inComing_UDP_PacketContainer.received_Ack)
                                        {
                                            if (!Is_SnapShot_Duplicate)
                                            {
                                                if (recieved_Ack.data()["DIPFNo"].f == Network_Server_Udp_SnapShot.data()["DIPFNo"].f)
                                                {
                                                    Is_SnapShot_Duplicate = true;
                                                    thisGlobalUser.Write(recieved_Ack.data()["DIPFNo"].f + "==>is Duplicate");
                                                }
                                            }
                                        }

                                        if (Is_SnapShot_Duplicate)
                                        {
                                            thisGlobalUser.Write("The recently recieved UDP Network Server SnapShot Packet will be dropped since it is a duplicate");
                                        }
                                    }

                                    // The expected frame number is recorded as the missing one.
                                    // continue skips the 1 ms delay, so the next queued snapshot
                                    // is read at once.
                                    inComing_UDP_PacketContainer.IsIncomingPacketMissing = true;
                                    inComing_UDP_PacketContainer.MissingPacket_ID_Number = 0;
                                    inComing_UDP_PacketContainer.MissingPacket_ID_Number += inComing_UDP_PacketContainer.expectedFrameNo;
                                    thisGlobalUser.Write(inComing_UDP_PacketContainer.MissingPacket_ID_Number + "==> is Missing_and is being requested");

                                    continue;
                                }
                                else
                                {
                                    // Accepted snapshots are kept for duplicate checks until the
                                    // frame window wraps.
                                    inComing_UDP_PacketContainer.received_Ack.Enqueue(Network_Server_Udp_SnapShot);

                                    if (Network_Server_Udp_SnapShot.data().HasField("R_ANo_SNo"))
                                    {
                                        // R_ANo_SNo carries the acknowledged ack number at index 0
                                        // and the sequence number at index 1.
                                        var receivedAckNo = Network_Server_Udp_SnapShot.data()["R_ANo_SNo"][0].f;
                                        var receivedSeqNo = Network_Server_Udp_SnapShot.data()["R_ANo_SNo"][1].f;

                                        if(Input_Frames_Awaiting_Acknowledgment.Count > 0)
                                        {
                                            if (Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Count > 0)
                                            {
                                                // Only the head input of the head frame can be
                                                // confirmed; a reply for any other ack and sequence
                                                // pair is ignored, so acks must arrive in send
                                                // order.
                                                if (Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Peek().AckNo == receivedAckNo)
                                                {
                                                    if (Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Peek().SeqNo == receivedSeqNo)
                                                    {

                                                        // The server data is attached before rendering so
                                                        // GameWorld can reconcile the input's predicted
                                                        // state against it.
                                                        Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Peek().serverReconciliation = Network_Server_Udp_SnapShot.data();
                                                    
                                                        GameWorld._Script.Render_Game_Play(Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Peek());

                                                         Input_Frames_Awaiting_Acknowledgment.Peek().Frame_Input_Sequence_Renderers_Awaiting_Acknowledgement.Dequeue();

                                                        // Sequence 3 is the last of four inputs, so
                                                        // confirming it completes the frame. The frame is
                                                        // removed from the waiting queue, and the resend
                                                        // check moves on to the next frame.
                                                        if(receivedSeqNo == 3)
                                                        {
                                                            Input_Frames_Awaiting_Acknowledgment.Peek().isAcknowledge = true;
                                                            Input_Frames_Awaiting_Acknowledgment.Dequeue();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                       
                                    }
                                    else
                                    {
                                        // Snapshots without an ack pair are rendered as server
                                        // state alone, through a fresh renderer with no predicted
                                        // state.
                                        var NetWorkLocalSimulation = new Dratelin_Net_Input_Sequence_Renderer();
                                        NetWorkLocalSimulation.serverReconciliation = Network_Server_Udp_SnapShot.data();
                                        GameWorld._Script.Render_Game_Play(NetWorkLocalSimulation);
                                    }

                                    inComing_UDP_PacketContainer.expectedFrameNo++;

                                    // Frame numbers wrap at the ack size: after frame 11 is
                                    // accepted, expected becomes 12, which exceeds 11, so it
                                    // resets to 1 and the duplicate window is emptied.
                                    if (inComing_UDP_PacketContainer.expectedFrameNo > defaultSendRecieve_AckSize)
                                    {
                                        inComing_UDP_PacketContainer.received_Ack.Clear();
                                        inComing_UDP_PacketContainer.expectedFrameNo = 1;
                                    }
                                }

                            }
                        }//1 udp snapshot from nwtwork server for client render
                    }
                    await Task.Delay(1);
                }
            }catch(Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }

        /// <summary>
        /// Adds one input sample to the send queue in groups of four. If the head frame has room,
        /// the sample goes there. Otherwise a new frame is appended, and the sample is placed in
        /// the first frame, in queue order, with fewer than four samples. For example, with a full
        /// head and a second frame holding 2, a new empty frame is appended but the sample lands in
        /// the second frame.
        /// </summary>
        public void Emit_Unreliably_UserInput(Dratelin_Net_Input_Sequence_Renderer packetClass)
        {
            if (DeviceUser_Input_Udp_Send_Queue.Count > 0 && DeviceUser_Input_Udp_Send_Queue.Peek().Frame_Input_Sequence_Renderers.Count < 4)
            {
                DeviceUser_Input_Udp_Send_Queue.Peek().Frame_Input_Sequence_Renderers.Enqueue(packetClass);
            }
            else
            {
                if (DeviceUser_Input_Udp_Send_Queue.Count == 0 || DeviceUser_Input_Udp_Send_Queue.Peek().Frame_Input_Sequence_Renderers.Count == 4)
                {
                    DeviceUser_Input_Udp_Send_Queue.Enqueue(new DratelinNet_Frame());
                }
                var IsStored = false;
                if (DeviceUser_Input_Udp_Send_Queue.Count > 0)
                {
                    foreach (DratelinNet_Frame DeviceInputUdpSendQueueClass in DeviceUser_Input_Udp_Send_Queue)
                    {
                        if (!IsStored)
                        {
                            if (DeviceInputUdpSendQueueClass.Frame_Input_Sequence_Renderers.Count < 4)
                            {
                                DeviceInputUdpSendQueueClass.Frame_Input_Sequence_Renderers.Enqueue(packetClass);
                                IsStored = true;
                            }
                            else { continue; }
                        }
                    }
                }
            }
        }



    }
    /// <summary>
    /// One input sample as it moves through sending and acknowledgement. It holds its predicted
    /// per-entity packets keyed by ID, the ack and sequence numbers stamped at send, and the server
    /// snapshot data attached when a matching reply arrives.
    /// </summary>
    public class Dratelin_Net_Input_Sequence_Renderer
    {
        public JSONObject serverReconciliation; /* Identity and Component Snapshot Data Used For Network-Sided Entity Reconciliation*/
        public float SeqNo;
        public float AckNo;
        public Dictionary<string, DratelinNet_UDP_GlobalUserInput_Sequence_Packet> Predicted_Entities_Frame_State;/*=> Local Simulation of GlobPosition data */
        public bool Is_Input_Sequence_Acknowledged;
    }
}
