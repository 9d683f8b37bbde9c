/*
 * Mouth record holding only its damage type stats value.
 */
using System;
using IxvaVo;

[Serializable]
public struct MOUTH {
    public Damage_Type_Stats_Template_Class Damage_Type_Stats;
}
