/*
 * Serializable data for an armor piece: identity strings, size, weight, color, acquisition time
 * and age, plus a stats object created with each instance that holds defence values, durability, a
 * resistance increase and an enchantment.
 */
using UnityEngine;

[System.Serializable]
public class Armor_Equipment_Template_Class
{
    public string NAME;
    public string ID;
    public string MAIN_WIELDING_CLASS;

    public float SIZE;
    public float WEIGHT;

    public string COLOR;
    public string TIME_ACQUIRED;
    public float AGE;

    public HEAD_EQUIPMENT_STATS STATS = new HEAD_EQUIPMENT_STATS();
}
[System.Serializable]
public class HEAD_EQUIPMENT_STATS
{
    public float DEFENCE;
    public float DEFLECTION;
    public float REFLECTION;
    public float METEGATION;
    public float DURABILITY;
    public Damage_Resistance_Stats_Template_Class Resistance_Increase;
    public Enchantment_Template_Class Enchantment;
}
