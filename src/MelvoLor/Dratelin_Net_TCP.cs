/*
 * TCP client component. RequestConnection opens the TcpClient on its own thread, using the address
 * and port in Dratelin_Net. On success it creates this instance's event queue and raises OnOpen,
 * which starts a stream thread. The stream thread decodes the bytes it reads as UTF-8 and buffers
 * the text, then cuts out each complete JSON object. It handles connection control events itself
 * and queues every message as a DratelinNetEvent_TCP. FixedUpdate runs on the main thread: it
 * delivers at most one queued event per step and closes the connection once the socket reports
 * that it is disconnected. Send writes objects to the stream as UTF-8 JSON.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using UnityEngine;

namespace MelvoLor{ 
    public class Dratelin_Net_TCP : MonoBehaviour
    {

        /// <summary>
        /// This instance's ID, set in Start. It is the only key this class ever puts in the event
        /// dictionary.
        /// </summary>
        int prefabID;
        /// <summary>
        /// Becomes true only when the server sends Open_Accepted, not when the socket opens; Send
        /// refuses to write until then.
        /// </summary>
        public bool connected { get; set; }
        public event Action<string, DratelinNetEvent_TCP> OnMelvoLorMessageReceived;
        public event Action OnOpen;
        Dictionary<int, Queue<DratelinNetEvent_TCP>> NetworkEvent_Pool_Dictionary = new Dictionary<int, Queue<DratelinNetEvent_TCP>>(); /** The Key Here reference the specific objects that uses this components*/
        /// <summary>
        /// Set once the TcpClient exists. It keeps the stream loop running, and Close clears it.
        /// </summary>
        bool isOpen = false;
        /// <summary>
        /// Receives the raw bytes of a single Read, up to the length of the array.
        /// </summary>
        byte[] incomingPacketBytesBuffer = new byte[60556];

        private string InComingPacketData = string.Empty;
        private readonly StringBuilder InComing_Unread_Data = new StringBuilder(); /** Received text not yet parsed: a message may come with others in one read or over several reads*/
        /// <summary>
        /// A Decoder keeps state between calls, so a UTF-8 character that is split across two reads
        /// is completed when its remaining bytes arrive.
        /// </summary>
        private readonly Decoder InComing_Data_Decoder = Encoding.UTF8.GetDecoder();
        private readonly char[] incomingPacketCharsBuffer = new char[60556];
        /// <summary>
        /// The stream thread fetches this again on every pass, and Send writes to it.
        /// </summary>
        private NetworkStream stream;
        private TcpClient client;

        
        public Thread Connection_Initiation_Thread;
        public Thread stream_Thread;


        /// <summary>
        /// The OnOpen subscription means the stream thread starts right after a successful
        /// connection. prefabID must be set before then, because the queue is keyed by it.
        /// </summary>
        void Start()
        {
            prefabID = GetInstanceID();
            OnOpen += Start_Connect_Stream_Thread;
        }

        /// <summary>
        /// Only one event is delivered per physics step. The return after it skips the disconnect
        /// check for that step. If nothing is subscribed, the event is dequeued and dropped.
        /// </summary>
        void FixedUpdate()
        {
            lock (NetworkEvent_Pool_Dictionary)
            if(NetworkEvent_Pool_Dictionary.ContainsKey(prefabID) && NetworkEvent_Pool_Dictionary[prefabID].Count > 0){
                DratelinNetEvent_TCP currentNetworkEvent = NetworkEvent_Pool_Dictionary[prefabID].Dequeue();
                    if(OnMelvoLorMessageReceived != null){
                        OnMelvoLorMessageReceived(currentNetworkEvent.event_name, currentNetworkEvent);
                        return;
                    }
            }
            // client.Connected reflects the most recent socket operation, so this notices a remote
            // drop that the stream thread has not yet reported.
            if(connected == true && client.Connected == false){
                Debug.LogError("Remote Host Disconnected");
                Close_Dratelin_Net_TCP_Connection();
            }
        }
 
        public void RequestConnection()
        {
            // The TcpClient constructor blocks while it connects, so connecting runs off the main
            // thread.
            Connection_Initiation_Thread = new Thread(()=>{
                Start_Connection_Thread();
            });
            Connection_Initiation_Thread.Start();
        }

        private async void Start_Connection_Thread()
        {
                lock (Thread.CurrentThread)
                {
                    if (connected == false)
                    {
                        Debug.Log("[dratelin_net]==> connecting...");
                        try
                        {
                            // A client that already exists is not replaced.
                            if (client == null)
                                {
                                    // The constructor connects synchronously and throws
                                    // SocketException on failure, which leaves client null.
                                    client = new TcpClient(Dratelin_Net._Script.ipAddress, Dratelin_Net._Script.port);

                                    // Returning here still runs the finally block, which is where
                                    // OnOpen is raised.
                                    return;
                                }
                        }
                        catch (ArgumentNullException e)
                        {
                            Debug.Log("[Invalid Null Value]===>" + e);
                        }
                        catch (SocketException e)
                        {
							// Only the "No connection could be made" failure is logged; other
							// socket errors pass silently.
							if(e.Message.Contains("No connection could be made")){
								Debug.Log("[Connection Failed]---[Error]==>"+e.Message);
							}
                        }
                        catch (System.TimeoutException)
                        {
                            Debug.Log("[TimeOut]==> Reconnecting...");
                        }
                        finally
                        {
                            // client is non-null only after the constructor succeeded, so this
                            // branch is the success path.
                            if (client != null)
                            {
                                isOpen = true;
                                // The queue is created before OnOpen starts the stream thread, so
                                // that thread's enqueue finds its key.
                                lock (NetworkEvent_Pool_Dictionary)
                                if (!NetworkEvent_Pool_Dictionary.ContainsKey(prefabID))
                                    NetworkEvent_Pool_Dictionary.Add(prefabID, new Queue<DratelinNetEvent_TCP>());

                               
                                // Runs on this connection thread. Its subscribers include this
                                // class's stream starter and the UDP component's Connect.
                                if (OnOpen != null)
                                    OnOpen();
                            }
                            else if (client == null)
                            {
                                Debug.Log("TIMEOUT: CONNECTION FAILED");
                            }
                        }
                    }
                }
        }

        void Start_Connect_Stream_Thread()
        {
             stream_Thread = new Thread(()=> {
                 Stream();
             });
             stream_Thread.Start();
        }

        private async void Stream()
        {
            // isOpen is cleared by Close, which ends the loop after the current pass.
            while (isOpen)
            {
                lock (Thread.CurrentThread)
                {
                    try
                    {
                        // Read blocks this thread until data arrives or the socket fails.
                        stream = client.GetStream();
                        int numberOfReceivedDataBytes = stream.Read(incomingPacketBytesBuffer, 0, incomingPacketBytesBuffer.Length);
                        if (numberOfReceivedDataBytes == 0) /** the remote host closed the stream*/
                            Close_Dratelin_Net_TCP_Connection();
                        // Decoded text is added to the unread buffer rather than parsed straight
                        // away, because one read can hold part of a message or several messages.
                        InComing_Unread_Data.Append(incomingPacketCharsBuffer, 0, InComing_Data_Decoder.GetChars(incomingPacketBytesBuffer, 0, numberOfReceivedDataBytes, incomingPacketCharsBuffer, 0));

                        // Drains every complete message now buffered. For example, after a read of
                        // {"a":1}{"b": this loop handles {"a":1} and leaves {"b": for the next
                        // read.
                        while ((InComingPacketData = Next_Complete_Message()) != string.Empty)
                        {
                            JSONObject jsObject = new JSONObject(InComingPacketData);
                            DratelinNetEvent_TCP Received_DratelinNetEvent = new DratelinNetEvent_TCP();

                            if (jsObject["event_name"] != null)
                            {
                                // On this event the warning is logged if present, and then the
                                // application quits.
                                if (jsObject["event_name"].str == "hack_detected")
                                {
                                    if (jsObject["Warning"].str != null)
                                        Debug.LogError(jsObject["Warning"].str);

                                    Application.Quit();
                                }

                                // This is the only place connected becomes true, and Dratelin_Net
                                // waits for it before reporting Connected.
                                if (jsObject["event_name"].str == "Open_Accepted" && jsObject["data_type"].str == "Dratelin_Net_Connection_Event")
                                {
                                    connected = true;
                                    Debug.Log("connected");
                                }

                                // A close sent by the server shuts the socket, so isOpen goes
                                // false and the loop stops.
                                if (jsObject["event_name"].str == "OnClose" && jsObject["data_type"].str == "Dratelin_Net_Connection_Event")
                                {
                                    Close_Dratelin_Net_TCP_Connection();
                                    Debug.LogError("Server Closed Connection");
                                }
                                Received_DratelinNetEvent.event_name = jsObject["event_name"].str;

                            }

                            if (jsObject["data_type"] != null)
                                Received_DratelinNetEvent.data_type = jsObject["data_type"].str;

                            if (jsObject["Error"] != null)
                                Received_DratelinNetEvent.callbackMsg = jsObject["Error"].str;


                            // When a message has both Error and result, result wins because it is
                            // assigned last.
                            if (jsObject["result"] != null)
                                Received_DratelinNetEvent.callbackMsg = jsObject["result"].str;



                            // The full JSON is kept so handlers can read fields beyond the fixed
                            // ones through data().
                            Received_DratelinNetEvent.RawData = InComingPacketData;

                            lock (NetworkEvent_Pool_Dictionary)
                            if (NetworkEvent_Pool_Dictionary.ContainsKey(prefabID))
                                 NetworkEvent_Pool_Dictionary[prefabID].Enqueue(Received_DratelinNetEvent);

                        }
                    }
                    catch (Exception e) when (e is SocketException || e is System.IO.IOException || e is ObjectDisposedException)
                    {
                        Close_Dratelin_Net_TCP_Connection();

                        Debug.LogError($"[Streaming Error]==>{e.Message}");
                    }
                }
            }
        }

        /** Takes the first whole JSON object off the received text, or string.Empty while none has fully arrived*/
        string Next_Complete_Message()
        {
            // depth counts braces that fall outside string literals. inString and escaped stop
            // braces and quotes inside values from counting, so in {"t":"}"} the quoted brace is
            // ignored.
            int depth = 0;
            bool inString = false, escaped = false;
            for (int i = 0; i < InComing_Unread_Data.Length; i++)
            {
                char c = InComing_Unread_Data[i];
                if (inString) { if (escaped) escaped = false; else if (c == '\\') escaped = true; else if (c == '"') inString = false; }
                else if (c == '"') inString = true;
                else if (c == '{') depth++;
                else if (c == '}' && --depth == 0)
                {
                    // Trim drops whitespace that sits between messages.
                    string message = InComing_Unread_Data.ToString(0, i + 1).Trim();
                    InComing_Unread_Data.Remove(0, i + 1);
                    return message;
                }
            }
            return string.Empty;
        }

        public void Send(object obj)
        {
            // Send refuses to write if the server has not accepted the connection, or if the
            // socket has dropped. In either case it also closes the connection and disables this
            // component.
            if(connected == false || client != null && !client.Client.Connected)
            {
                Debug.LogError("Cant Send Message while Disconnected");
                Close_Dratelin_Net_TCP_Connection();
                enabled = false;
                return;
            }
            try
            {                
              // JsonUtility serializes the object's serializable fields. No separator is added, so
              // consecutive messages travel as back-to-back JSON objects.
              byte[] outGoingMsg = Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj));
              stream.Write(outGoingMsg,0,outGoingMsg.Length);
              stream.Flush();
             
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }


        void Close_Dratelin_Net_TCP_Connection()
        {
            // The guard makes every call after the first do nothing until the connection is opened
            // again, whichever thread makes the call.
            if (connected || isOpen)
            {
                if (stream != null)
                    stream.Close();

                if (client != null)
                    client.Close();

                connected = false;
                isOpen = false;
            }

        }


        /// <summary>
        /// Closing on quit stops the stream loop; the OnOpen handler is removed as well.
        /// </summary>
        void OnApplicationQuit()
        {
            Close_Dratelin_Net_TCP_Connection();
            OnOpen -= Start_Connect_Stream_Thread;	
        }
    }




}
