/*
 * Serializable character record that bundles identity, life progress, wealth, world location,
 * ability scores, saving throws and body. Every field after Identity carries ReadOnly_Utility.
 */
using System;
using MelvoLor.Utility;

namespace IxvaVo {
    [Serializable]
    public struct CHARACTER_CONSTRUCTOR {

        public Character_Identity_Template_Class Identity;  
        
        [ReadOnly_Utility]
        public LIFE_PROGRESS Life_Progress;
        
        [ReadOnly_Utility]
        public WEALTH Wealth;
        
        [ReadOnly_Utility]
        public Game_World_Location_Constructor_Class GameWorld_Location;
        
        [ReadOnly_Utility]
        public Ability_Score_Template_Class AbilityScore;
        
        /// <summary>
        /// Saving throws reuse the ability score struct, so they hold one float for each ability.
        /// </summary>
        [ReadOnly_Utility]
        public Ability_Score_Template_Class SavingThrow;

        [ReadOnly_Utility]
        public BODY_CONSTRUCTOR Body;

    }
}
