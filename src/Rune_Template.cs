/*
 * A MonoBehaviour pairs a rune's item identity data with its affects, which split into
 * serializable float increases for armor (defence, deflection, durability, resistance and similar)
 * and for weapons (piercing chance, poison, wound, slashing and other effects). Only field
 * declarations appear, and nothing here applies the increases.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rune_Template_Class : MonoBehaviour
{
    public Consumbale_Item_Identity_Template_Class Item_Identity_Data;
    public AFFECTS Rune_Affects;
}
[System.Serializable]
public class AFFECTS
{
    public AFFECTS_ON_ARMOR Affects_On_Armor;
    public AFFECTS_ON_WEAPON Affects_On_Weapon;
}

[System.Serializable]
public class AFFECTS_ON_ARMOR
{
    public float DEFENCE_INCREASE;
    public float DEFLECTION_INCREASE;
    public float METEGATION_INCREASE;
    public float REFLECT_INCREASE;
    public float DURABILITY_INCREASE;
    public float RESISTANCE_INCREASE;
    public float REGENERATION_SPEED_INCREASE;
    public float ENCHANTMENT_BUFFS_EFFECT_INCREASE;
}
[System.Serializable]
public class AFFECTS_ON_WEAPON
{
    public float PIERCING_CHANCE_INCREASE;
    public float POISON_EFFECT_INCREASE;
    public float WOUND_EFFECT_INCREASE;
    public float SLASHING_DAMAGE_INCREASE;
    public float VOODO_EFFECT_INCREASE;
    public float PSYCHIC_EFFECT_INCREASE;
}
