/*
 * Serializable record of one eye: name, id, type text and aim accuracy.
 */
using System;

[Serializable]
public struct EYE_BODY_PART {
    public string NAME;
    
    public string ID;
    //Normal, Magic
    public string TYPE;

    public float AIM_ACCURACY;
}
