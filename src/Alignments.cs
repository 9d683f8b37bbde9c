/*
 !!! NOTE: Don't be familiar with names appearing same or similar as below. 
                    AND for a reson.

            Ability_Score_Template_Class

            Alignments 

            Ability_Description

            Ability_Stats
 */
public enum Alignments {
    evil,
    good,
    neutral
}
