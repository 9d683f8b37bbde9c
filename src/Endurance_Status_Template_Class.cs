using System;
using MelvoLor.Utility;
/*
 !!! NOTE: Don't be familiar with names appearing same or similar as below. 
                    AND for a reson.

            Ability_Score_Template_Class

            Alignments 

            Ability_Description

            Ability_Stats
 */
[Serializable]
public struct Endurance_Status_Template_Class {
    // for transportation type effect or breathe holding effect
    // deduct 1 for second gaining one for drinking water (in server notes) READ ONLY
    [ReadOnly_Utility]
    public float OXYGEN;

    // dependent on quanity of items carried we carry to much we have this

    [ReadOnly_Utility]
    public float ENCUMBRANCE;
    
}
