using System;
using UnityEngine;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct Quest_Task_Channel_Button {
        
        // NOTE: These Keys are KeyBind Actions/Keys and not raw keys as normal keys
        // Keyboard Keys are refered to as KeyBind Keys
        // NOTE: time before evaluation is not a check in this task, its base on order and when each key was pressed
        // note: in tutorial way, no code is required for final execution, only a player watching is desirable
        public String channel;
        
        // optional: waitTime before next task wait is checked for in the tutorial
        // NOTE: In Tutoral/Starter these wait times are appriciated , but not in real quest they are penalized
        private int waitTime;
        
        // used for tutorial/startercase or escort mission custom quests
        private bool isDone;
        
        private Vector3Template location;

    }
}
