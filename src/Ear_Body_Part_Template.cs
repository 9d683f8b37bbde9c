/*
 * Declares an empty serializable ears record and a single-ear record. The single-ear record holds
 * name, ID and type strings, an auditory sensing accuracy value and attached cosmetic equipment.
 */
using UnityEngine;

    [System.Serializable]
    public class Ears_Body_Part_Template_Class
    {

    }

    [System.Serializable]
    public class Ear_Body_Part_Template_Class
    {
        public string NAME;
        public string ID;
        public string TYPE;
        public float Auditory_Sensing_ACCURACY;
        public Cosmetic_Equipment_Constructor_Class Cosmetic_Equipment;
    }
