/*
 * Nose record holding only a cosmetic equipment slot.
 */
using System;
using IxvaVo;

[Serializable]
public struct NOSE {
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;
}
