using System;
using UnityEngine;

namespace MelvoLor {
    
    [Serializable]
    public struct Incoming_Udp_SnapShotData_Position_Action {
        public Vector3 SnapShot_Position; // the position 
        public String Animation; // the animation of the movement so far (moving)
        public float Animation_start; // start blending
        public float Animation_end; // end of blend
    }
    
}
