/*
 * One required key press; isDone holds 0 or 1 and is set by Task_KeyCode_Listener.
 */
using System;
using UnityEngine;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct TaskActionKey{
        public int isDone;
        public String keyToBePressed;
        public Vector3 location;
        [Range(1, 2)] public float acceptableTriggerRangeFromLocation;
    }
}
