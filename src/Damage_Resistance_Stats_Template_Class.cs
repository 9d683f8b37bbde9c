using System;
using UnityEditor;
using UnityEngine;
using IxvaVo;

[System.Serializable]
public class Damage_Resistance_Stats_Template_Class
{
    public float COMBAT_ADVANTAGE_DAMAGE_RESISTANCE_AMOUNT;
    public float ACID_DAMAGE_DAMAGE_RESISTANCE_AMOUNT;
    public float BLUDGEONING_DAMAGE_RESISTANCE_AMOUNT;
    public float COLD_DAMAGE_RESISTANCE_AMOUNT;
    public float FIRE_DAMAGE_RESISTANCE_AMOUNT;
    public float FORCE_DAMAGE_RESISTANCE_AMOUNT;
    public float LIGHTLING_DAMAGE_RESISTANCE_AMOUNT;
    public float NECROTIC_DAMAGE_RESISTANCE_AMOUNT;
    public float PIERCING_DAMAGE_RESISTANCE_AMOUNT;
    public float POISON_DAMAGE_RESISTANCE_AMOUNT;
    public float PYSCHIC_DAMAGE_RESISTANCE_AMOUNT;
    public float RADIANT_DAMAGE_RESISTANCE_AMOUNT;
    public float SLASHING_DAMAGE_RESISTANCE_AMOUNT;
    public float THUNDER_DAMAGE_RESISTANCE_AMOUNT;
}
