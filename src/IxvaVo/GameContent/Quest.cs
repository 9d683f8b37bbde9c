/*
 * Serializable quest: descriptive text fields, a QuestTypeEnum type, a list of Task steps and a
 * completion flag.
 */
using System;
using System.Collections.Generic;

namespace IxvaVo.GameContent {
    [Serializable]
    public struct Quest {
        public String Title;
        
        /// <summary>
        /// Chapter and Page are plain strings here, not the Chapter struct.
        /// </summary>
        public String Chapter;
        
        public String Page;
        
        public QuestTypeEnum Type; 
        
        public String Lore;
        
        public String Story;
        
        public String Summary;
        
        public List<Task> task;
        
        public bool isComplete;
    }
}
