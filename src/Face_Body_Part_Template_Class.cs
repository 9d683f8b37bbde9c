/*
 * Serializable face grouping: cosmetic and armor equipment slots, two EYE_BODY_PART entries, and
 * nose and mouth records.
 */
using System;
using IxvaVo;

[Serializable]
public struct Face_Body_Part_Template_Class {
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;
    public Armor_Equipment_Template_Class Equipment;

    public EYE_BODY_PART Right_Eye;
    public EYE_BODY_PART Left_Eye;
    public Noses_Body_Part_Template_Class Noses;
    public Mouth_Body_Part_Template_Class Mouth;
}
