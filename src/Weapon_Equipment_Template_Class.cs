/*
 * Serializable weapon record whose only field is its damage-type stats.
 */
using UnityEngine;

[System.Serializable]
public class Weapon_Equipment_Template_Class
{
    public Damage_Type_Stats_Template_Class Damage_Type_Stats;
}
