using System;
using UnityEngine;
using MelvoLor.Utility;
/*
 !!! NOTE: Don't be familiar with names appearing same or similar as below. 
                    AND for a reson.

            Ability_Score_Template_ is just for holding data names together not an enum!
            
            Ability_Score_Template_Class

            Alignments 
            
            Ability_Description

            Ability_Stats
 */
[Serializable]
public struct Ability_Score_Template_Class {
    [ReadOnly_Utility]
    public float STRENGTH;
    [ReadOnly_Utility]
    public float DEXTERITY;
    [ReadOnly_Utility]
    public float CONSTITUTION;
    [ReadOnly_Utility]
    public float INTELLIGENCE;
    [ReadOnly_Utility]
    public float WISDOM;
    [ReadOnly_Utility]
    public float CHARISMA;
    
}
