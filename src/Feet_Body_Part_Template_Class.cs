/*
 * Serializable pair of Foot records, one for each side of the body.
 */
using System;
using IxvaVo;

[Serializable]
public struct Feet_Body_Part_Template_Class {
    public Foot Right_Foot;
    public Foot Left_Foot;
}
