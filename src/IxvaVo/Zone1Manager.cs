/*
 * Keeps one Zone1Manager reachable through a static field and shows the current quest ID read-only
 * in the inspector.
 */
using MelvoLor;
using UnityEngine;
using MelvoLor.Utility;

namespace IxvaVo
{
    public class Zone1Manager : MonoBehaviour
    {
        public static Zone1Manager _Script;

        [ReadOnly_Utility]
        public string currentQuestID;

        void Awake()
        {
            if (_Script == null)
            {
                _Script = this;
                return;
            }

            // Later instances are disabled but not destroyed.
            if (_Script != null && _Script != this)
            {
                enabled = false;
            }
        }

        void Update()
        {
        }
    }
}
