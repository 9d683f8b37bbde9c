/*
 * Holds a serializable set of float damage amounts, one per damage type, with combat advantage
 * stored as a float amount like the others.
 */
using System;
using UnityEngine;
using IxvaVo;

[System.Serializable]
public class Damage_Type_Stats_Template_Class
{
    public float COMBAT_ADVANTAGE_DAMAGE_AMOUNT;
    public float ACID_DAMAGE_DAMAGE_AMOUNT;
    public float BLUDGEONING_DAMAGE_AMOUNT;
    public float COLD_DAMAGE_AMOUNT;
    public float FIRE_DAMAGE_AMOUNT;
    public float FORCE_DAMAGE_AMOUNT;
    public float LIGHTLING_DAMAGE_AMOUNT;
    public float NECROTIC_DAMAGE_AMOUNT;
    public float PIERCING_DAMAGE_AMOUNT;
    public float POISON_DAMAGE_AMOUNT;
    public float PYSCHIC_DAMAGE_AMOUNT;
    public float RADIANT_DAMAGE_AMOUNT;
    public float SLASHING_DAMAGE_AMOUNT;
    public float THUNDER_DAMAGE_AMOUNT;
}
