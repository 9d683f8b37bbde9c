using System;

namespace IxvaVo {
    /*
     !!! NOTE: Don't be familiar with names appearing same or similar as below. 
                        AND for a reson.
    
                Ability_Score_Template_Class
    
                Alignments 
                
                Ability_Description
    
                Ability_Stats
     */


    [Serializable]
    public struct Ability_Description {
        public float coolDownTime;
        public int rankPoints;
        public string descriptionText;
    }

}
