/*
 * Serializable body record: identity strings, endurance and movement stats, then one field for
 * each body region from head down to feet. CHARACTER_CONSTRUCTOR embeds it as Body, so a
 * character's whole anatomy travels inside its character record.
 */
using System;
using MelvoLor.Utility;

namespace IxvaVo {
    [Serializable]
    public struct BODY_CONSTRUCTOR {

        public string NAME;

        public string SIZE;
        public string ID;
        public string COLOR;

        /// <summary>
        /// Endurance carries OXYGEN and ENCUMBRANCE, both marked ReadOnly_Utility in their own
        /// struct.
        /// </summary>
        public Endurance_Status_Template_Class Endurance;
        public BODY_MOVEMENT_STATS MOVEMENT_STATS;

        
        public Head_Body_Part_Template_Class Head; 
        
        public Face_Body_Part_Template_Class Face;
        
        public Neck_Body_Part_Template_Class Neck;
        
        public Shoulders_Body_Part_Template_Class Shoulders;
        
        public Arms_Body_Part_Template_Class Arms;
        
        public Hands_Body_Part_Template_Class Hands;
        
        public Chest_Body_Part_Template_Class Chest;
        
        public Wist_Body_Part_Template_Class Wist;
        
        public Legs_Body_Part_Template_Class Legs;
        
        public Feet_Body_Part_Template_Class Feet;
    }

}
