/*
 * Declares a serializable wrapper and its record of damage amounts per damage type. Combat
 * advantage is kept as a bool flag, not an amount.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DamageStatsConstructor_Class
{
    public LIVING_ENTITY_DAMAGE_TYPES Damage_Stats_Contruct;
}

[System.Serializable]
public class LIVING_ENTITY_DAMAGE_TYPES
{
    /// <summary>
    /// Only a flag, so combat advantage carries no damage amount of its own.
    /// </summary>
    public bool combatAdvantage_Damage_Amoount;
    public float acid_Damage_Amount;
    public float bludgeoning_Damage_Amount;
    public float cold_Damage_Amount;
    public float fire_Damage_Amount;
    public float force_Damage_Amount;
    public float lightning_Damage_Amount;
    public float necrotic_Damage_Amount;
    public float piercing_Damage_Amount;
    public float poison_Damag_Amount;
    public float pyschic_Damage_Amount;
    public float radiant_Damage_Amount;
    public float slashing_Damage_Amount;
    public float thunder_Damage_Amount;
}
