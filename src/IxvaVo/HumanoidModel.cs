/*
 * Serializable references to a humanoid model: root object, race string, hips transform and both
 * legs.
 */
using System;
using UnityEngine;

namespace IxvaVo {
    [Serializable]
    public struct HumanoidModel {
        public GameObject Model;
        public string race;
        public Transform mixamorig_Hips;
        public HumanoidModel_Leg left_leg;
        public HumanoidModel_Leg right_leg;
        
    }
}
