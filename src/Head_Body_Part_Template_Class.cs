using System;
using IxvaVo;

[Serializable]
public struct Head_Body_Part_Template_Class {
    public string NAME; //HumanoidHead_Orb_5E97173A
    public string ID; // __0001
    public string SIZE; // Big_Over ,Big Under==BU Extra Large=XL
    public string COLOR;
    public HEAD_RECOVERY_STATS Recovery;
    public Head_Hair_Body_Part_Template_Class Head_Hair;
    public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;
    public Armor_Equipment_Template_Class Armor_Equipment;
    //Hat stuff (NAME: DratelinGryffindorsHat ID 0001 COLOR: black edge and red inner lined)
}
