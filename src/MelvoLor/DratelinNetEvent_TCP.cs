/*
 * Holds one message received over TCP: its event name, data type, result or error text, and the
 * full JSON text.
 */
using UnityEngine;

namespace MelvoLor
{
    [System.Serializable]
    public class DratelinNetEvent_TCP
    {
        public string event_name;
        public string data_type;
        public string callbackMsg;
        public string RawData;

        /// <summary>
        /// Parses RawData again on every call, so callers should keep the result rather than call
        /// this repeatedly.
        /// </summary>
        public JSONObject data(){
            return new JSONObject(RawData);
        }
    }


}
