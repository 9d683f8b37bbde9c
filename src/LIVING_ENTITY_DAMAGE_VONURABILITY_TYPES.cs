/*
 * Declares a serializable wrapper and its record of per-damage-type vulnerability values. Combat
 * advantage is a bool while every other damage type holds a float amount.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VonurabilityStatsConstructor_Class
{
    public LIVING_ENTITY_DAMAGE_VONURABILITY_TYPES Damage_Vonurability_Stats_Consturct;
}

[System.Serializable]
public class LIVING_ENTITY_DAMAGE_VONURABILITY_TYPES
{
    /// <summary>
    /// A bool unlike the float fields below, so it marks presence only and holds no amount.
    /// </summary>
    public bool combatAdvantage_Damage_Vonurability_Amoount;
    public float acid_Damage_Vonurability_Amount;
    public float bludgeoning_Vonurability_Damage_Amount;
    public float cold_Damage_Vonurability_Amount;
    public float fire_Damage_Vonurability_Amount;
    public float force_Damage_Vonurability_Amount;
    public float lightning_Damage_Vonurability_Amount;
    public float necrotic_Damage_Vonurability_Amount;
    public float piercing_Damage_Vonurability_Amount;
    public float poison_Damage_Vonurability_Amount;
    public float pyschic_Damag_Vonurabilitye_Amount;
    public float radiant_Damage_Vonurability_Amount;
    public float slashing_Damage_Vonurability_Amount;
    public float thunder_Damage_Vonurability_Amount;

}
