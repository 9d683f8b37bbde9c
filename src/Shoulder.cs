/*
 * Its armor field has no access modifier, so it is private.
 */
using System;
using IxvaVo;

[Serializable]
public struct Shoulder {
    Armor_Equipment_Template_Class Armor_Equipment;
}
