/*
 * Serializable head hair description: name, id, size, color, acquisition time and age, all
 * strings.
 */
using System;
using IxvaVo;

[Serializable]
public struct Head_Hair_Body_Part_Template_Class {

    public string NAME;

    public string ID;

    public string SIZE;

    public string COLOR;

    public String TIME_ACQUIRED;

    public String AGE;

}
