using System;
using System.Collections.Generic;
using IxvaVo.GameContent;
using MelvoLor.Utility;

namespace IxvaVo {

    [Serializable]
    public struct LivingEntity_DataBaseTemplate {
        
        // "Player"
        [ReadOnly_Utility]
        public string TYPE;

        // Look at computational nervous system (CNS) for a formal id
        //"1388_08_03_20_5503"
        [ReadOnly_Utility]
        public string ID;

        [ReadOnly_Utility]
        public string NAME;

        [ReadOnly_Utility]
        public string EMAIL;
        public User_Status_Constructor_Class User_Status;

        // Granny_User_Dispenser_Broach
        public List<string> Inventory;

        public List<Quest> Quests;

        public CHARACTER_CONSTRUCTOR Character;

        public User_Preference_Data_Utility Preferences;
        
        


        // Computational Nervous System looses informaion about user on server but
        // in local network evrth is stored
        // CNS user
        
    }
}
