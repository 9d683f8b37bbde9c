/*
 * Serializable hair item record; all four fields, including acquisition time, are strings.
 */
using UnityEngine;

[System.Serializable]
public class Hair_Item_Constructor_Class 
{
    public string NAME;
    public string ID;
    public string COLOR;

    public string TIME_ACQUIRED;
}
