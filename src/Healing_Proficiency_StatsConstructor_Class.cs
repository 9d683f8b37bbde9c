/*
 * Serializable record of two healing proficiency percentages.
 */
using UnityEngine;

[System.Serializable]
public class Healing_Proficiency_StatsConstructor_Class
{
    public float cure_wounds_Proficiency_Percent;
    public float potion_of_healing_Proficiency_Percent;
}
