using UnityEngine;
using UnityEditor;

    [System.Serializable]
    public class Noses_Body_Part_Template_Class
    {

    }
