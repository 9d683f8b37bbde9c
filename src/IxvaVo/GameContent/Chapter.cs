/*
 * Serializable chapter: its name, number and the quest giver's in-world reference name.
 */
using System;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct Chapter {
        public String name;
        public int number;
        public String QuestGiver_GameWorld_Reference_Name;
    }
}
