/*
 * Serializable quest step: completion and selection flags, type, text, and a Task_KeyCode_Listener
 * tracking required key presses.
 */
using System;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct Task {
        public bool isComplete;
        public bool isSelected;
        public TaskTypeEnum type;
        public string textLines;
        public Task_KeyCode_Listener keyCode_listener;
    }
}
