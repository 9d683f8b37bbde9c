/*
 * Empty serializable record with no fields.
 */
using UnityEngine;

    [System.Serializable]
    public class Noses_Body_Part_Template_Class
    {

    }
