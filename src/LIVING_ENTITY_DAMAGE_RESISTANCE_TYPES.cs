/*
 * Declares a serializable wrapper and its record of per-damage-type resistance values. Combat
 * advantage is a bool while every other type is a float amount.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DamageResistanceStatConstructor_Class
{
    public LIVING_ENTITY_DAMAGE_RESISTANCE_TYPES Damage_Resistance_Stats_Construct;
}

[System.Serializable]
public class LIVING_ENTITY_DAMAGE_RESISTANCE_TYPES
{
    /// <summary>
    /// A bool unlike the rest, so it records only whether resistance applies, not an amount.
    /// </summary>
    public bool combatAdvantage_Damage_Resistance_Amoount;
    public float acid_Damage_Resistance_Amount;
    public float bludgeoning_Resistance_Damage_Amount;
    public float cold_Damage_Resistance_Amount;
    public float fire_Damage_Resistance_Amount;
    public float force_Damage_Resistance_Amount;
    public float lightning_Damage_Resistance_Amount;
    public float necrotic_Damage_Resistance_Amount;
    public float piercing_Damage_Resistance_Amount;
    public float poison_Damage_Resistance_Amount;
    public float pyschic_Damag_Resistance_Amount;
    public float radiant_Damage_Resistance_Amount;
    public float slashing_Damage_Resistance_Amount;
    public float thunder_Damage_Resistance_Amount;
}
