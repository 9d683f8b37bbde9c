using UnityEngine;

/*
 !!! NOTE: Don't be familiar with names appearing same or similar as below. 
                    AND for a reson.

            Ability_Score_Template_Class

            Alignments 

            Ability_Description

            Ability_Stats
 */


public struct Ability_Stats {
    [Tooltip("the cool down of the abilit after it was was cast")]
    public float restTime;

    [Tooltip("how long the animation takes to play, for the action to happen")]
    public float castTime;

    public Damage_Type_Stats_Template_Class damage;

    public DamageResistanceStatConstructor_Class resistance;
}
