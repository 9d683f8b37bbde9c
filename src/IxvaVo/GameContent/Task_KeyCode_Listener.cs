/*
 * Tracks which required keys of a task have been pressed, in any order. KeyCheck marks matches and
 * reports completion, and the reset method clears every flag. The flags live in the array, which
 * copies of this struct share.
 */
using System;
using UnityEngine;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct Task_KeyCode_Listener {
        public TaskActionKey[] taskActionKeys;
        public int isPasscodeArray;
        public String KeyCheck(string key) {
            for (int i = 0; i < taskActionKeys.Length; i++) {
                // When isPasscodeArray is 1, nothing is marked. Example with keys W and A: W
                // returns task_incomplete, A then returns task_completed, and a repeated A returns
                // task_incomplete.
                if (key == taskActionKeys[i].keyToBePressed && isPasscodeArray != 1 && taskActionKeys[i].isDone == 0) {
                    taskActionKeys[i].isDone = 1;
                    // check if all keys have been pressed already
                    int tempCounter = 0;
                    foreach (var taskActionKey in taskActionKeys) {
                        if (taskActionKey.isDone == 1) {
                            tempCounter += 1;
                        }
                    }
                    // if all keys are pressed then we return a success status
                    if (tempCounter == taskActionKeys.Length) {
                        return "task_completed";
                    }
                    
                }
                
                
            }
            // An empty array also ends here.
            return "task_incomplete";
            
        }

        /// <summary>
        /// Sets every isDone back to 0 so the same keys can complete the task again.
        /// </summary>
        public void Reset_Keys_Completion_Status_InArray() {
            for (int i = 0; i < taskActionKeys.Length; i++) {
                taskActionKeys[i].isDone = 0;
            }
        }
        
    }
    
}
