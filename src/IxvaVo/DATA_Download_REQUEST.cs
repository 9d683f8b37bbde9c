/*
 * Serializable request payload that holds an event name, an entity ID and a data type.
 */
using MelvoLor;
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public class DATA_Download_REQUEST
    {
        public string event_name;
        public string entity_ID;
        public string data_type;
    }
}
