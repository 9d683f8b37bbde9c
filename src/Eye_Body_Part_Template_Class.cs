/*
 * Serializable record of an eye's identity, type, color and aim accuracy.
 */
using UnityEngine;

[System.Serializable]
public class Eye_Body_Part_Template_Class
{
    public string NAME;
    public string ID;
    public string TYPE;
    public string COLOR;
    public float AIM_ACCURACY;
}
